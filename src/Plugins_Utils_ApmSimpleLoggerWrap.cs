/*
 * Exposes ApmSimpleLogger to Lua. Register collects static callbacks and one read-only field, then
 * passes them to LuaScriptMgr.RegisterLib under the dotted name, with ApmBaseLogger as the base
 * type. Each callback reads its arguments from the Lua stack and returns how many values it pushed
 * back.
 */
using System;
using LuaInterface;
using Plugins.Utils;

public class Plugins_Utils_ApmSimpleLoggerWrap
{
	private static Type classType = typeof(ApmSimpleLogger);

	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("Error", Error),
			new LuaMethod("New", _CreatePlugins_Utils_ApmSimpleLogger),
			new LuaMethod("GetClassType", GetClassType),
		};

		LuaField[] fields = new LuaField[]
		{
			new LuaField("instance", get_instance, null),
		};

		LuaScriptMgr.RegisterLib(L, "Plugins.Utils.ApmSimpleLogger", typeof(ApmSimpleLogger), regs, fields, typeof(ApmBaseLogger));
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int _CreatePlugins_Utils_ApmSimpleLogger(IntPtr L)
	{
		// New always raises a Lua error, so scripts reach the logger only through the instance
		// field.
		LuaDLL.luaL_error(L, "Plugins.Utils.ApmSimpleLogger class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_instance(IntPtr L)
	{
		LuaScriptMgr.PushObject(L, ApmSimpleLogger.instance);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Error(IntPtr L)
	{
		// The Lua number in slot 1 is truncated by the int cast, so 3.7 becomes 3. Slot 2 is read
		// as the message string.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 1);
		string arg1 = LuaScriptMgr.GetLuaString(L, 2);
		ApmSimpleLogger.Error(arg0,arg1);
		return 0;
	}
}
