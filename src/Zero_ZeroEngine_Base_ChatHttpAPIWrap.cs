/*
 * Exposes a chat HTTP helper to Lua. All three bound methods are static, so their arguments start
 * at stack slot 1. RequestHttp and SendHttp accept their callback either as a Lua function or as
 * an existing .NET Action<string> object. A Lua function is wrapped in a closure that forwards the
 * string to it. SendHttp does not run the request itself; it returns the IEnumerator to Lua for
 * the caller to drive.
 */
using System;
using LuaInterface;

public class Zero_ZeroEngine_Base_ChatHttpAPIWrap {
	public static void Register(IntPtr L) {
		LuaMethod[] methods = new LuaMethod[]{
			new LuaMethod("RequestHttp", RequestHttp),
			new LuaMethod("SendHttp", SendHttp),
			new LuaMethod("GetStrMd5", GetStrMd5),
			new LuaMethod("New", _CreateZero_ZeroEngine_Base_ChatHttpAPI),
			new LuaMethod("GetClassType", GetClassType),
		};

		LuaField[] fields = new LuaField[]{
		};

		LuaScriptMgr.RegisterLib(L, "Zero.ZeroEngine.Base.ChatHttpAPI", typeof(Zero.ZeroEngine.Base.ChatHttpAPI), methods, fields, typeof(System.Object));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateZero_ZeroEngine_Base_ChatHttpAPI(IntPtr L) {
		int count = LuaDLL.lua_gettop(L);

		// New accepts no arguments, and any nonzero count raises a Lua error.
		if (count == 0) {
			Zero.ZeroEngine.Base.ChatHttpAPI obj = new Zero.ZeroEngine.Base.ChatHttpAPI();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		LuaDLL.luaL_error(L, "invalid arguments to method: Zero.ZeroEngine.Base.ChatHttpAPI.New");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RequestHttp(IntPtr L) {
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		string arg1 = LuaScriptMgr.GetLuaString(L, 2);
		LuaTypes funcType3 = LuaDLL.lua_type(L, 3);

		System.Action<System.String> arg2 = null;

		// Any value other than a Lua function is treated as an already-wrapped .NET delegate.
		if (funcType3 != LuaTypes.LUA_TFUNCTION)
		{
			 arg2 = (System.Action<System.String>)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Action<System.String>));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 3);
			// The closure captures func and L. On each invocation it pushes the string as the
			// single argument, calls the function in protected mode, and then EndPCall resets the
			// stack to the saved top.
			arg2 = (param0) =>
			{
				int top = func.BeginPCall();
				LuaScriptMgr.Push(L, param0);
				func.PCall(top, 1);
				func.EndPCall(top);
			};
		}

		Zero.ZeroEngine.Base.ChatHttpAPI.RequestHttp(arg0,arg1,arg2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SendHttp(IntPtr L) {
		UnityEngine.WWW arg0 = (UnityEngine.WWW)LuaScriptMgr.GetNetObject(L, 1, typeof(UnityEngine.WWW));
		LuaTypes funcType2 = LuaDLL.lua_type(L, 2);

		System.Action<System.String> arg1 = null;

		// This is the same callback handling as in RequestHttp, but the callback is read from slot
		// 2 because slot 1 holds the WWW object.
		if (funcType2 != LuaTypes.LUA_TFUNCTION)
		{
			 arg1 = (System.Action<System.String>)LuaScriptMgr.GetNetObject(L, 2, typeof(System.Action<System.String>));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 2);
			arg1 = (param0) =>
			{
				int top = func.BeginPCall();
				LuaScriptMgr.Push(L, param0);
				func.PCall(top, 1);
				func.EndPCall(top);
			};
		}

		float arg2 = (float)LuaScriptMgr.GetNumber(L, 3);
		// The Lua number is truncated to int, so 3.9 becomes 3.
		int arg3 = (int)LuaScriptMgr.GetNumber(L, 4);
		System.Collections.IEnumerator o = Zero.ZeroEngine.Base.ChatHttpAPI.SendHttp(arg0,arg1,arg2,arg3);
		// The enumerator is pushed unstarted, and nothing in this wrapper iterates it.
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetStrMd5(IntPtr L) {
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		string o = Zero.ZeroEngine.Base.ChatHttpAPI.GetStrMd5(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	static Type classType = typeof(Zero.ZeroEngine.Base.ChatHttpAPI);
}
