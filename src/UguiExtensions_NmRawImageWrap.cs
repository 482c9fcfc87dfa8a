/*
 * Registers UguiExtensions.NmRawImage for Lua under RawImage as its parent type. The Maskable
 * field gets a getter and a setter, GetModifiedMaterial is callable, and == compares instances.
 * Any call to New raises an error. Each callback reads its inputs from fixed Lua stack slots and
 * returns the number of values it pushed.
 */
using System;
using LuaInterface;

public class UguiExtensions_NmRawImageWrap
{
	static Type classType = typeof(global::UguiExtensions.NmRawImage);

	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("GetModifiedMaterial", GetModifiedMaterial),
			new LuaMethod("New", _CreateUguiExtensions_NmRawImage),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		LuaField[] fields = new LuaField[]
		{
			new LuaField("Maskable", get_Maskable, set_Maskable),
		};

		// The RawImage parent is passed along; the two tables above list only the members added at
		// this level.
		LuaScriptMgr.RegisterLib(L, "UguiExtensions.NmRawImage", typeof(global::UguiExtensions.NmRawImage), regs, fields, typeof(UnityEngine.UI.RawImage));
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateUguiExtensions_NmRawImage(IntPtr L)
	{
		LuaDLL.luaL_error(L, "UguiExtensions.NmRawImage class does not have a constructor function");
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
        // The instance is taken from slot 1 and cast directly. A wrong non-null type throws
        // InvalidCastException, while null falls into the Lua error branch.
        object o = LuaScriptMgr.GetLuaObject(L, 1);

        global::UguiExtensions.NmRawImage obj = (global::UguiExtensions.NmRawImage)o;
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

        global::UguiExtensions.NmRawImage obj = (global::UguiExtensions.NmRawImage)o;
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

        // The new Maskable value comes from slot 3, read as a boolean.
        obj.Maskable = LuaScriptMgr.GetBoolean(L, 3);

        return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetModifiedMaterial(IntPtr L)
	{
        global::UguiExtensions.NmRawImage obj = (global::UguiExtensions.NmRawImage)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UguiExtensions.NmRawImage");
        UnityEngine.Material arg0 = (UnityEngine.Material)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.Material));
        // Self comes from GetUnityObjectSelf and the Material argument from slot 2. The method is
        // called through a MaskableGraphic cast, and one Material is returned to Lua.
        UnityEngine.Material o = ((UnityEngine.UI.MaskableGraphic)obj).GetModifiedMaterial(arg0);
        LuaScriptMgr.Push(L, o);
        return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int Lua_Eq(IntPtr L)
	{
		// Uses as-casts so non-Unity operands become null, letting Unity's overloaded == decide
		// the result.
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
