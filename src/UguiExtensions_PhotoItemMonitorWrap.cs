/*
 * Registers UguiExtensions.PhotoItemMonitor for Lua with MonoBehaviour as its parent type. It adds
 * no fields and only New, GetClassType and __eq, so Lua can identify and compare instances but not
 * build them.
 */
using System;
using LuaInterface;

public class UguiExtensions_PhotoItemMonitorWrap
{
	static Type classType = typeof(global::UguiExtensions.PhotoItemMonitor);

	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("New", _CreateUguiExtensions_PhotoItemMonitor),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		// The field table is deliberately empty, so RegisterLib receives no accessors for this
		// type.
		LuaField[] fields = new LuaField[]
		{
		};

		LuaScriptMgr.RegisterLib(L, "UguiExtensions.PhotoItemMonitor", typeof(global::UguiExtensions.PhotoItemMonitor), regs, fields, typeof(UnityEngine.MonoBehaviour));
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateUguiExtensions_PhotoItemMonitor(IntPtr L)
	{
		LuaDLL.luaL_error(L, "UguiExtensions.PhotoItemMonitor class does not have a constructor function");
		return 0;
	}


	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int Lua_Eq(IntPtr L)
	{
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// Unity's overloaded == is used because both operands are typed UnityEngine.Object, so
		// destroyed monitors compare equal to nil.
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
