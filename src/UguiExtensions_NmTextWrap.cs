/*
 * Makes UguiExtensions.NmText usable from Lua with Text as its parent type. It exposes a
 * read/write Maskable flag, GetModifiedMaterial and an __eq metamethod, while New always raises an
 * error. Getters and setters share the same slot-1 instance check and error messages.
 */
using System;
using LuaInterface;

public class UguiExtensions_NmTextWrap
{
	static Type classType = typeof(global::UguiExtensions.NmText);

	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("GetModifiedMaterial", GetModifiedMaterial),
			new LuaMethod("New", _CreateUguiExtensions_NmText),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		LuaField[] fields = new LuaField[]
		{
			new LuaField("Maskable", get_Maskable, set_Maskable),
		};

		// UnityEngine.UI.Text is the registered parent type; only the members added here are
		// listed.
		LuaScriptMgr.RegisterLib(L, "UguiExtensions.NmText", typeof(global::UguiExtensions.NmText), regs, fields, typeof(UnityEngine.UI.Text));
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateUguiExtensions_NmText(IntPtr L)
	{
		LuaDLL.luaL_error(L, "UguiExtensions.NmText class does not have a constructor function");
		return 0;
	}


	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Maskable(IntPtr L)
	{
        // Instance lookup from slot 1. If it fails, a table argument reports an unknown member
        // name and anything else reports indexing a nil value.
        object o = LuaScriptMgr.GetLuaObject(L, 1);

        global::UguiExtensions.NmText obj = (global::UguiExtensions.NmText)o;
        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name Maskable");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index Maskable on a nil value");
            }
        }

		LuaScriptMgr.Push(L, obj.Maskable);
        return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_Maskable(IntPtr L)
	{
        object o = LuaScriptMgr.GetLuaObject(L, 1);

        global::UguiExtensions.NmText obj = (global::UguiExtensions.NmText)o;
        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name Maskable");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index Maskable on a nil value");
            }
        }

        // The value at slot 3 is read as a boolean and stored; the key at slot 2 is not consulted.
        obj.Maskable = LuaScriptMgr.GetBoolean(L, 3);

        return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetModifiedMaterial(IntPtr L)
	{
        global::UguiExtensions.NmText obj = (global::UguiExtensions.NmText)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UguiExtensions.NmText");
        UnityEngine.Material arg0 = (UnityEngine.Material)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.Material));
        // A Material from slot 2 goes in, and the result of MaskableGraphic's GetModifiedMaterial,
        // called through that cast, is pushed back as one value.
        UnityEngine.Material o = ((UnityEngine.UI.MaskableGraphic)obj).GetModifiedMaterial(arg0);
        LuaScriptMgr.Push(L, o);
        return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int Lua_Eq(IntPtr L)
	{
		// Both sides are cast with as, so any non-Unity value becomes null before Unity's ==
		// compares them.
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
