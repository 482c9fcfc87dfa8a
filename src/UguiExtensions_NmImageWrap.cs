/*
 * Binds UguiExtensions.NmImage to Lua with Image as its parent type. Lua can read and write the
 * Maskable flag, call GetModifiedMaterial and compare instances with ==. It cannot construct one.
 * Accessors take the instance from slot 1 and raise a Lua error when it is missing.
 */
using System;
using LuaInterface;

public class UguiExtensions_NmImageWrap
{
	static Type classType = typeof(global::UguiExtensions.NmImage);

	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("GetModifiedMaterial", GetModifiedMaterial),
			new LuaMethod("New", _CreateUguiExtensions_NmImage),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		LuaField[] fields = new LuaField[]
		{
			new LuaField("Maskable", get_Maskable, set_Maskable),
		};

		// UnityEngine.UI.Image is registered as the parent type; only Maskable and
		// GetModifiedMaterial are listed here.
		LuaScriptMgr.RegisterLib(L, "UguiExtensions.NmImage", typeof(global::UguiExtensions.NmImage), regs, fields, typeof(UnityEngine.UI.Image));
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateUguiExtensions_NmImage(IntPtr L)
	{
		LuaDLL.luaL_error(L, "UguiExtensions.NmImage class does not have a constructor function");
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
        // A table at slot 1 that maps to no NmImage gives "unknown member name", and any other
        // non-instance gives the nil-value message.
        object o = LuaScriptMgr.GetLuaObject(L, 1);

        global::UguiExtensions.NmImage obj = (global::UguiExtensions.NmImage)o;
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

        global::UguiExtensions.NmImage obj = (global::UguiExtensions.NmImage)o;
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

        // Slot 3 carries the assigned boolean; slot 2 is skipped.
        obj.Maskable = LuaScriptMgr.GetBoolean(L, 3);

        return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetModifiedMaterial(IntPtr L)
	{
        global::UguiExtensions.NmImage obj = (global::UguiExtensions.NmImage)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UguiExtensions.NmImage");
        UnityEngine.Material arg0 = (UnityEngine.Material)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.Material));
        // The call goes through a cast to MaskableGraphic. The Material comes from slot 2, and the
        // resulting Material is pushed as the single result.
        UnityEngine.Material o = ((UnityEngine.UI.MaskableGraphic)obj).GetModifiedMaterial(arg0);
        LuaScriptMgr.Push(L, o);
        return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int Lua_Eq(IntPtr L)
	{
		// Non-Unity values become null here, so Unity's == treats them, and destroyed images, as
		// equal to nil.
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
