/*
 * Binds SDKIosProxy to Lua under the name "SDKIosProxy", with SDKProxy passed as its base type.
 * Register installs a no-argument constructor, two string getters, GetClassType and a read-only
 * platformName field. Each callback reads its receiver or arguments from the Lua stack at L, calls
 * the C# object, pushes one result and returns how many values it pushed.
 */
using System;
using LuaInterface;

public class SDKIosProxyWrap
{
	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("getSyChannel", getSyChannel),
			new LuaMethod("getRawFNPid", getRawFNPid),
			new LuaMethod("New", _CreateSDKIosProxy),
			new LuaMethod("GetClassType", GetClassType)
		};
		// platformName gets a getter and a null setter, so Lua scripts can read it but not assign
		// it.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("platformName", get_platformName, null)
		};
		LuaScriptMgr.RegisterLib(L, "SDKIosProxy", typeof(SDKIosProxy), regs, fields, typeof(SDKProxy));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateSDKIosProxy(IntPtr L)
	{
		int num = LuaDLL.lua_gettop(L);
		SDKIosProxy obj;
		// New takes no arguments: calling it with any arguments raises a Lua error instead of
		// building an object.
		if (num == 0)
		{
			obj = new SDKIosProxy();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		LuaDLL.luaL_error(L, "invalid arguments to method: SDKIosProxy.New");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, SDKIosProxyWrap.classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_platformName(IntPtr L)
	{
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		SDKIosProxy sDKIosProxy = (SDKIosProxy)luaObject;
		// A null receiver with a table at index 1 is reported as an unknown member, and any other
		// value as indexing nil.
		if (sDKIosProxy == null)
		{
			LuaTypes luaTypes = LuaDLL.lua_type(L, 1);
			if (luaTypes == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name platformName");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index platformName on a nil value");
			}
		}
		LuaScriptMgr.Push(L, sDKIosProxy.platformName);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int getSyChannel(IntPtr L)
	{
		SDKIosProxy sDKIosProxy = (SDKIosProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "SDKIosProxy");
		string syChannel = sDKIosProxy.getSyChannel();
		LuaScriptMgr.Push(L, syChannel);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int getRawFNPid(IntPtr L)
	{
		SDKIosProxy sDKIosProxy = (SDKIosProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "SDKIosProxy");
		string rawFNPid = sDKIosProxy.getRawFNPid();
		LuaScriptMgr.Push(L, rawFNPid);
		return 1;
	}

	/// <summary>
	/// GetClassType pushes this cached Type.
	/// </summary>
	private static Type classType = typeof(SDKIosProxy);
}
