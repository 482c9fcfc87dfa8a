/*
 * Lets C# create and drive instances of Lua classes through the global state of LuaScriptMgr.
 * CreateClassInstance calls the class's New function, stores the returned table as a new global
 * under a generated name and returns a wrapper that holds only that name. The wrapper's methods
 * pass that name to the static helpers, which read or write "name.member" in the global state, so
 * the instance table acts as self. destroy clears that global.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;
using Zero;
using Zero.ZeroEngine.Base;

/// <summary>
///  lua类实例
/// </summary>
public class LuaShellClass
{
    /// <summary>
    /// Read once, when the type is first initialized; every call uses that same manager.
    /// </summary>
    static private LuaScriptMgr glb_lua_mgr = LuaScriptMgr.Instance;
    /// <summary>
    /// Counters are never reduced, so instance names stay unique for the life of the process even
    /// after destroy.
    /// </summary>
    static Dictionary<string, int> cls_ins_count = new Dictionary<string, int>();

    /// <summary>
    /// 创建lua类实例，使用返回结果的 destroy方法来销毁实例
    /// </summary>
    /// <param name="cls_name">类名，必须和lua脚本中的类名一致</param>
    /// <param name="args">实例化的参数列表</param>
    /// <returns></returns>
    static public LuaShellClass CreateClassInstance(string cls_name, params object[] args)
    {
        if (cls_name == null || !isClassExist(cls_name))
        {
            return null;
        }
        if (!cls_ins_count.ContainsKey(cls_name))
        {
            cls_ins_count.Add(cls_name, 0);
        }
        cls_ins_count[cls_name]++;
        // For example, the first instance of a class Hero becomes the global Hero_Instance_1 and
        // the second becomes Hero_Instance_2.
        string module_name = string.Format("{0}_Instance_{1}", cls_name, cls_ins_count[cls_name]);
        // New receives the class table as its first argument, like a Lua colon call, and the first
        // value it returns is kept as the instance.
        glb_lua_mgr.lua[module_name] = (LuaTable)glb_lua_mgr.CallLuaFunction(string.Format("{0}.New", cls_name), glb_lua_mgr.lua[cls_name], args)[0];
        LuaShellClass ins = new LuaShellClass(module_name);
        return ins;
    }

    /// <summary>
    /// 销毁lua容器里的成员字段
    /// </summary>
    /// <param name="module_name"></param>
    static public void Destroy(string module_name)
    {
        if (module_name == null || glb_lua_mgr.lua[module_name] == null)
        {
            return;
        }
        // Only the global is cleared; the class's counter keeps its value.
        glb_lua_mgr.lua[module_name] = null;
    }

    static public bool isClassExist(string cls_name)
    {
        return cls_name != null && glb_lua_mgr.lua[cls_name] != null;
    }

    static public bool isModuleExist(string module_name)
    {
        // Same lookup as isClassExist, so it accepts any dotted global path, which IsMemberExist
        // relies on.
        return isClassExist(module_name);
    }

    static public object[] CallClassFunction(string cls_name, string method_name, params object[] args)
    {
        if (cls_name == null || method_name == null)
        {
            return null;
        }
        string function_name = string.Format("{0}.{1}", cls_name, method_name);
        LuaFunction func = (LuaFunction)glb_lua_mgr.lua[function_name];
        if (func == null)
        {
            XLogger.Debug(string.Format("[LuaShellClass-CallClassFunction] CallFunction {0}，方法为NULL", function_name));
            return null;
        }
        // One extra front slot holds self; when reached through a wrapper the name is the
        // instance's, so self is the instance table.
        object[] args2 = new object[args.Length + 1];
        args2[0] = glb_lua_mgr.lua[cls_name];// lua 类变量作为 self
        args.CopyTo(args2, 1);
        return func.Call(args2);
    }

    static public object[] CallGlobalFunction(string method_name, params object[] args)
    {
        if (method_name == null)
        {
            return null;
        }

        // Global functions get no self; a missing one is logged and yields null.
        LuaFunction fun = glb_lua_mgr.lua.GetFunction(method_name);
        if (fun == null)
        {
            XLogger.Info("[Shell] have no GlobalFunction : " + method_name);
            return null;
        }
        return fun.Call(args);
    }

    static public object GetClassValue(string cls_name, string value_name)
    {
        if (cls_name == null || value_name == null)
        {
            return null;
        }
        return glb_lua_mgr.lua[string.Format("{0}.{1}", cls_name, value_name)];
    }

    static public bool SetClassValue(string cls_name, string value_name, object val)
    {
        if (cls_name == null || value_name == null)
        {
            return false;
        }
        // Returns true once both names are non-null; the write itself is not checked.
        glb_lua_mgr.lua[string.Format("{0}.{1}", cls_name, value_name)] = val;
        return true;
    }

    private string ins_name = "";

    private LuaShellClass(string ins_name = "")
    {
        this.ins_name = ins_name;
    }

    public object[] callFunction(string method_name, params object[] args)
    {
        if (method_name == null)
        {
            return null;
        }
        return CallClassFunction(this.ins_name, method_name, args);
    }

    public object getValue(string value_name)
    {
        if (value_name == null)
        {
            return null;
        }
        return GetClassValue(this.ins_name, value_name);
    }

    public bool setValue(string value_name, object val)
    {
        if (value_name == null)
        {
            return false;
        }
        return SetClassValue(this.ins_name, value_name, val);
    }

    public bool IsMemberExist(string member_name)
    {
        // Checks the path "instance.member", for example Hero_Instance_1.hp.
        return member_name != null && isModuleExist(string.Format("{0}.{1}", ins_name, member_name));
    }

    /// <summary>
    /// 销毁实例
    /// </summary>
    public void destroy()
    {
        Destroy(this.ins_name);
    }
}
