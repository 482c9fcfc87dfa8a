/*
 * Exposes Zero.Utils.ApmLogger to Lua with a static Error call and a readable instance field,
 * registered with ApmBaseLogger as its base type. New always raises a Lua error, so Lua can only
 * reach the existing instance.
 */
using System;
using LuaInterface;

public class Zero_Utils_ApmLoggerWrap
{
	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("Error", Error),
			new LuaMethod("New", _CreateZero_Utils_ApmLogger),
			new LuaMethod("GetClassType", GetClassType),
		};

		LuaField[] fields = new LuaField[]
		{
			new LuaField("instance", get_instance, null),
		};

		LuaScriptMgr.RegisterLib(L, "Zero.Utils.ApmLogger", typeof(Zero.Utils.ApmLogger), regs, fields, typeof(Plugins.Utils.ApmBaseLogger));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateZero_Utils_ApmLogger(IntPtr L)
	{
		LuaDLL.luaL_error(L, "Zero.Utils.ApmLogger class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	static Type classType = typeof(Zero.Utils.ApmLogger);

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_instance(IntPtr L)
	{
		LuaScriptMgr.PushObject(L, Zero.Utils.ApmLogger.instance);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Error(IntPtr L)
	{
		// Error is static, so there is no self and the code starts at slot 1. The number is cast
		// to int, which truncates toward zero, e.g. 3.7 becomes 3.
		System.Int32 arg0 = (int)LuaScriptMgr.GetNumber(L, 1);
		System.String arg1 = LuaScriptMgr.GetLuaString(L, 2);
		Zero.Utils.ApmLogger.Error(arg0,arg1);
		return 0;
	}
}
