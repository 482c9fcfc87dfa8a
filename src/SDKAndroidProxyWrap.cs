/*
 * Exposes SDKAndroidProxy to Lua. Register installs an "SDKAndroidProxy" library with login, New
 * and GetClassType methods and a platformName field, with SDKProxy given as its base type. Each
 * callback reads its arguments from the Lua stack and returns how many values it pushed.
 */
using System;
using LuaInterface;

public class SDKAndroidProxyWrap
{
	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("login", login),
			new LuaMethod("New", _CreateSDKAndroidProxy),
			new LuaMethod("GetClassType", GetClassType),
		};

		LuaField[] fields = new LuaField[]
		{
			new LuaField("platformName", get_platformName, null),
		};

		LuaScriptMgr.RegisterLib(L, "SDKAndroidProxy", typeof(SDKAndroidProxy), regs, fields, typeof(SDKProxy));
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateSDKAndroidProxy(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// New takes no arguments; passing any raises a Lua error instead of building an object.
		if (count == 0)
		{
			SDKAndroidProxy obj = new SDKAndroidProxy();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: SDKAndroidProxy.New");
		}

		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_platformName(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		SDKAndroidProxy obj = (SDKAndroidProxy)o;

		// The error message depends on slot 1: a table gets "unknown member", any other value gets
		// "nil value".
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name platformName");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index platformName on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.platformName);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int login(IntPtr L)
	{
		// Returns 0 because login pushes no result onto the Lua stack.
		SDKAndroidProxy obj = (SDKAndroidProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "SDKAndroidProxy");
		obj.login();
		return 0;
	}

	static Type classType = typeof(SDKAndroidProxy);
}
