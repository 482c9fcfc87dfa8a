/*
 * Exposes the NetUtils class to Lua as a library with a no-argument constructor and two static
 * lookups that take a host string. It has no fields and registers no __eq, and it names
 * System.Object as its base type.
 */
using System;
using LuaInterface;

public class Plugins_XG_Utils_NetUtilsWrap
{
	private static System.Type classType = typeof(Plugins.XG.Utils.NetUtils);

	public static void Register(System.IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("GetIPAddr", GetIPAddr),
			new LuaMethod("GetIPAddrStr", GetIPAddrStr),
			new LuaMethod("New", _CreatePlugins_XG_Utils_NetUtils),
			new LuaMethod("GetClassType", GetClassType),
		};

		LuaField[] fields = new LuaField[]
		{
		};

		LuaScriptMgr.RegisterLib(L, "Plugins.XG.Utils.NetUtils", typeof(Plugins.XG.Utils.NetUtils), regs, fields, typeof(System.Object));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreatePlugins_XG_Utils_NetUtils(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// New accepts only an empty argument list; one or more arguments fall through to the
		// error.
		if (count == 0)
		{
			Plugins.XG.Utils.NetUtils obj = new Plugins.XG.Utils.NetUtils();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}

		LuaDLL.luaL_error(L, "invalid arguments to method: Plugins.XG.Utils.NetUtils.New");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetIPAddr(IntPtr L)
	{
		// GetIPAddr is static, so the string comes from slot 1 with no receiver before it. The
		// result is pushed as a .NET IPAddress object.
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		System.Net.IPAddress o = Plugins.XG.Utils.NetUtils.GetIPAddr(arg0);
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetIPAddrStr(IntPtr L)
	{
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		// Unlike GetIPAddr, this result goes back to Lua as a plain Lua string.
		string o = Plugins.XG.Utils.NetUtils.GetIPAddrStr(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
