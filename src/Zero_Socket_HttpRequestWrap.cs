/*
 * Exposes the HTTP request class to Lua under the name Zero.Socket.HttpRequest. Register builds
 * the method and field tables and hands them to LuaScriptMgr.RegisterLib, after which Lua calls
 * land in the static callbacks below. Each callback reads its arguments off the Lua stack of L,
 * calls the matching C# member, and returns how many values it pushed back. RequestByUrl turns Lua
 * functions into C# delegates whose bodies call back into Lua when the request reports.
 */
using System;
using LuaInterface;
using UnityEngine;
public class Zero_Socket_HttpRequestWrap
{
	public static void Register(IntPtr L)
	{
		LuaMethod[] methods = new LuaMethod[]
		{
			new LuaMethod("RequestByUrl", RequestByUrl),
			new LuaMethod("New", _CreateZero_Socket_HttpRequest),
			new LuaMethod("GetClassType", GetClassType),
		};
		LuaField[] fields = new LuaField[]
		{
			new LuaField("Instance", get_Instance, set_Instance),
		};

		LuaScriptMgr.RegisterLib(L, "Zero.Socket.HttpRequest", typeof(Zero.Socket.HttpRequest), methods, fields, typeof(object));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateZero_Socket_HttpRequest(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// New takes no arguments; any Lua argument at all makes the call raise a Lua error instead
		// of building an object.
		if (count == 0)
		{
			Zero.Socket.HttpRequest obj = new Zero.Socket.HttpRequest();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: Zero.Socket.HttpRequest.New");
		}

		return 0;
	}

	static Type classType = typeof(Zero.Socket.HttpRequest);

	/// <summary>
	/// Get the type information .
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Instance(IntPtr L)
	{
		LuaScriptMgr.PushObject(L, Zero.Socket.HttpRequest.Instance);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_Instance(IntPtr L)
	{
		// The assigned value is read from slot 3, since a Lua field assignment arrives as target,
		// key, value.
		Zero.Socket.HttpRequest.Instance = (Zero.Socket.HttpRequest)LuaScriptMgr.GetNetObject(L, 3, typeof(Zero.Socket.HttpRequest));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RequestByUrl(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// The count includes the object itself at slot 1, so 4 means url plus two callbacks and 6
		// adds the two trailing numbers.
		if (count == 4)
		{
			Zero.Socket.HttpRequest obj = (Zero.Socket.HttpRequest)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.Socket.HttpRequest");
			string arg0 = LuaScriptMgr.GetLuaString(L, 2);
			Action<WWW> arg1 = null;
			LuaTypes funcType3 = LuaDLL.lua_type(L, 3);

			// A non-function in slot 3 is taken as an already built Action<WWW> delegate; a Lua
			// function is instead wrapped in a closure.
			if (funcType3 != LuaTypes.LUA_TFUNCTION)
			{
				arg1 = (Action<WWW>)LuaScriptMgr.GetNetObject(L, 3, typeof(Action<WWW>));
			}
			else
			{
				LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 3);
				// The closure keeps L and func and runs later, when the request invokes it; it
				// pushes the WWW result as the single argument, which is why PCall is told 1, and
				// EndPCall is handed the top saved by BeginPCall.
				arg1 = (param0) => 
				{
					int top = func.BeginPCall();
					LuaScriptMgr.PushObject(L, param0);
					func.PCall(top, 1);
					func.EndPCall(top);
				};
			}

			Action<string,string> arg2 = null;
			LuaTypes funcType4 = LuaDLL.lua_type(L, 4);

			if (funcType4 != LuaTypes.LUA_TFUNCTION)
			{
				arg2 = (Action<string,string>)LuaScriptMgr.GetNetObject(L, 4, typeof(Action<string,string>));
			}
			else
			{
				LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 4);
				// Same wrapping for the two-string callback; both strings are pushed in order, so
				// PCall is told 2.
				arg2 = (param0, param1) => 
				{
					int top = func.BeginPCall();
					LuaScriptMgr.Push(L, param0);
					LuaScriptMgr.Push(L, param1);
					func.PCall(top, 2);
					func.EndPCall(top);
				};
			}

			obj.RequestByUrl(arg0, arg1, arg2);
			return 0;
		}
		else if (count == 6)
		{
			Zero.Socket.HttpRequest obj = (Zero.Socket.HttpRequest)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.Socket.HttpRequest");
			string arg0 = LuaScriptMgr.GetLuaString(L, 2);
			Action<WWW> arg1 = null;
			LuaTypes funcType3 = LuaDLL.lua_type(L, 3);

			if (funcType3 != LuaTypes.LUA_TFUNCTION)
			{
				arg1 = (Action<WWW>)LuaScriptMgr.GetNetObject(L, 3, typeof(Action<WWW>));
			}
			else
			{
				LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 3);
				arg1 = (param0) => 
				{
					int top = func.BeginPCall();
					LuaScriptMgr.PushObject(L, param0);
					func.PCall(top, 1);
					func.EndPCall(top);
				};
			}

			Action<string,string> arg2 = null;
			LuaTypes funcType4 = LuaDLL.lua_type(L, 4);

			if (funcType4 != LuaTypes.LUA_TFUNCTION)
			{
				arg2 = (Action<string,string>)LuaScriptMgr.GetNetObject(L, 4, typeof(Action<string,string>));
			}
			else
			{
				LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 4);
				arg2 = (param0, param1) => 
				{
					int top = func.BeginPCall();
					LuaScriptMgr.Push(L, param0);
					LuaScriptMgr.Push(L, param1);
					func.PCall(top, 2);
					func.EndPCall(top);
				};
			}

			// The Lua numbers arrive as doubles and are narrowed here: a value like 2.7 for the
			// int becomes 2, since the cast truncates.
			float arg3 = (float)LuaScriptMgr.GetNumber(L, 5);
			int arg4 = (int)LuaScriptMgr.GetNumber(L, 6);
			obj.RequestByUrl(arg0, arg1, arg2, arg3, arg4);
			return 0;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: Zero.Socket.HttpRequest.RequestByUrl");
		}

		return 0;
	}
}
