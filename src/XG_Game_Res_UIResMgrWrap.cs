/*
 * Exposes UIResMgr to Lua through its Instance field and a settable cacheRetensionTime. Most
 * callbacks read the receiver from slot 1 and a path string from slot 2. Callbacks that take a
 * completion argument turn slot 3 into a UIGOLoaded delegate through GetUIGOLoaded. A Lua function
 * can then receive the loaded GameObject when the asynchronous load finishes.
 */
using System;
using UnityEngine;
using LuaInterface;

public class XG_Game_Res_UIResMgrWrap
{
    static Type classType = typeof(MELRAVO.Game.Res.UIResMgr);

    public static void Register(IntPtr L)
    {
        LuaMethod[] regs = new LuaMethod[]
        {
            new LuaMethod("GetUIGO", GetUIGO),
            new LuaMethod("GetUIGOAndUnload", GetUIGOAndUnload),
            new LuaMethod("CancelGetUIGO", CancelGetUIGO),
            new LuaMethod("ReleaseUIGO", ReleaseUIGO),
            new LuaMethod("ForceDisposeUnusedCaches", ForceDisposeUnusedCaches),
            new LuaMethod("Update", Update),
            new LuaMethod("New", _CreateXG_Game_Res_UIResMgr),
            new LuaMethod("GetClassType", GetClassType),
        };

        LuaField[] fields = new LuaField[]
        {
            new LuaField("cacheRetensionTime", get_cacheRetensionTime, set_cacheRetensionTime),
            new LuaField("Instance", get_Instance, null),
        };

        // Registers with object as the base type, because UIResMgr is not a Unity component.
        LuaScriptMgr.RegisterLib(L, "MELRAVO.Game.Res.UIResMgr", typeof(MELRAVO.Game.Res.UIResMgr), regs, fields, typeof(object));
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int _CreateXG_Game_Res_UIResMgr(IntPtr L)
    {
        // Raises a Lua error, so scripts reach the manager through Instance.
        LuaDLL.luaL_error(L, "MELRAVO.Game.Res.UIResMgr class does not have a constructor function");
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetClassType(IntPtr L)
    {
        LuaScriptMgr.Push(L, classType);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_cacheRetensionTime(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        MELRAVO.Game.Res.UIResMgr obj = (MELRAVO.Game.Res.UIResMgr)o;

        // The receiver check matches the other field accessors: a table receiver reports an
        // unknown member, and any other receiver reports an index on nil.
        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name cacheRetensionTime");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index cacheRetensionTime on a nil value");
            }
        }

        // Pushes the stored float, whose starting value comes from ResLoader.cacheLifeTime.
        LuaScriptMgr.Push(L, obj.cacheRetensionTime);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_Instance(IntPtr L)
    {
        // Pushes the single UIResMgr created when the class initialises.
        LuaScriptMgr.PushObject(L, MELRAVO.Game.Res.UIResMgr.Instance);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_cacheRetensionTime(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        MELRAVO.Game.Res.UIResMgr obj = (MELRAVO.Game.Res.UIResMgr)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name cacheRetensionTime");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index cacheRetensionTime on a nil value");
            }
        }

        // The value comes from slot 3 in the __newindex order (object, key, value) and is narrowed
        // from double to float.
        obj.cacheRetensionTime = (float)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    /// <summary>
    /// Builds the delegate for a callback slot. A value that is not a function is read as an
    /// existing UIGOLoaded object, and a Lua function is wrapped in a closure. The closure runs
    /// later, when ResLoader finishes, and pushes onto the L captured here.
    /// </summary>
    static MELRAVO.Game.Res.UIResMgr.UIGOLoaded GetUIGOLoaded(IntPtr L, int stackPos)
    {
        MELRAVO.Game.Res.UIResMgr.UIGOLoaded callback = null;
        LuaTypes funcType = LuaDLL.lua_type(L, stackPos);

        if (funcType != LuaTypes.LUA_TFUNCTION)
        {
            callback = (MELRAVO.Game.Res.UIResMgr.UIGOLoaded)LuaScriptMgr.GetNetObject(L, stackPos, typeof(MELRAVO.Game.Res.UIResMgr.UIGOLoaded));
        }
        else
        {
            LuaFunction func = LuaScriptMgr.GetLuaFunction(L, stackPos);
            callback = (go) =>
            {
                // top records the stack height so that EndPCall can restore it after the protected
                // call, and the loaded GameObject is pushed as the function's argument.
                int top = func.BeginPCall();
                LuaScriptMgr.Push(L, go);
                func.PCall(top, 1);
                func.EndPCall(top);
            };
        }

        return callback;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetUIGO(IntPtr L)
    {
        // Slot 1 is the receiver, normally the object that UIResMgr.Instance returns.
        MELRAVO.Game.Res.UIResMgr obj = (MELRAVO.Game.Res.UIResMgr)LuaScriptMgr.GetNetObjectSelf(L, 1, "MELRAVO.Game.Res.UIResMgr");
        string uiPath = LuaScriptMgr.GetLuaString(L, 2);
        MELRAVO.Game.Res.UIResMgr.UIGOLoaded callback = GetUIGOLoaded(L, 3);
        // Slot 4 becomes isnotDestroy; when it is true, the loaded object gets UnRevised before
        // the callback runs.
        bool isnotDestroy = LuaScriptMgr.GetBoolean(L, 4);
        obj.GetUIGO(uiPath, callback, isnotDestroy);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetUIGOAndUnload(IntPtr L)
    {
        MELRAVO.Game.Res.UIResMgr obj = (MELRAVO.Game.Res.UIResMgr)LuaScriptMgr.GetNetObjectSelf(L, 1, "MELRAVO.Game.Res.UIResMgr");
        string uiPath = LuaScriptMgr.GetLuaString(L, 2);
        // GetUIGOAndUnload reads no slot 4; its arguments are the receiver, the path and the
        // callback.
        MELRAVO.Game.Res.UIResMgr.UIGOLoaded callback = GetUIGOLoaded(L, 3);
        obj.GetUIGOAndUnload(uiPath, callback);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int CancelGetUIGO(IntPtr L)
    {
        MELRAVO.Game.Res.UIResMgr obj = (MELRAVO.Game.Res.UIResMgr)LuaScriptMgr.GetNetObjectSelf(L, 1, "MELRAVO.Game.Res.UIResMgr");
        string uiPath = LuaScriptMgr.GetLuaString(L, 2);
        MELRAVO.Game.Res.UIResMgr.UIGOLoaded callback = GetUIGOLoaded(L, 3);
        obj.CancelGetUIGO(uiPath, callback);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int ReleaseUIGO(IntPtr L)
    {
        MELRAVO.Game.Res.UIResMgr obj = (MELRAVO.Game.Res.UIResMgr)LuaScriptMgr.GetNetObjectSelf(L, 1, "MELRAVO.Game.Res.UIResMgr");
        // Reads the path and the callback the same way as the load calls, then calls ReleaseUIGO.
        string path = LuaScriptMgr.GetLuaString(L, 2);
        MELRAVO.Game.Res.UIResMgr.UIGOLoaded callback = GetUIGOLoaded(L, 3);
        obj.ReleaseUIGO(path, callback);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int ForceDisposeUnusedCaches(IntPtr L)
    {
        MELRAVO.Game.Res.UIResMgr obj = (MELRAVO.Game.Res.UIResMgr)LuaScriptMgr.GetNetObjectSelf(L, 1, "MELRAVO.Game.Res.UIResMgr");
        obj.ForceDisposeUnusedCaches();
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int Update(IntPtr L)
    {
        // Update takes only the receiver and returns nothing to Lua.
        MELRAVO.Game.Res.UIResMgr obj = (MELRAVO.Game.Res.UIResMgr)LuaScriptMgr.GetNetObjectSelf(L, 1, "MELRAVO.Game.Res.UIResMgr");
        obj.Update();
        return 0;
    }
}
