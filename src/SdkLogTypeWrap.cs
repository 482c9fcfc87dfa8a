/*
 * Exposes the SdkLogType enum to Lua as a library named "SdkLogType". Register passes the enums
 * table to LuaScriptMgr.RegisterLib, which pairs each Lua name with a callback that pushes one
 * enum value. IntToEnum lets Lua turn a number into the enum.
 */
using LuaInterface;

public class SdkLogTypeWrap
{
	public static void Register(System.IntPtr L)
	{
		LuaScriptMgr.RegisterLib(L, "SdkLogType", typeof(SdkLogType), enums);
	}
	/// <summary>
	/// Each getter pushes one enum value and returns 1, the number of results Lua receives.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetLoginFinish(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, SdkLogType.LoginFinish);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetSelectServer(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, SdkLogType.SelectServer);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetCreateRole(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, SdkLogType.CreateRole);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetEnterGame(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, SdkLogType.EnterGame);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetRoleLevelUp(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, SdkLogType.RoleLevelUp);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int IntToEnum(System.IntPtr L)
	{
		// The first Lua argument is read as a number and truncated toward zero, so 2.7 becomes 2
		// before the cast.
		int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
		SdkLogType o = (SdkLogType)arg0;
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	/// <summary>
	/// The strings here are the keys Lua code uses, such as SdkLogType.EnterGame, each bound to the
	/// callback beside it.
	/// </summary>
	private static LuaMethod[] enums = new LuaMethod[]
	{
		new LuaMethod("LoginFinish", GetLoginFinish),
		new LuaMethod("SelectServer", GetSelectServer),
		new LuaMethod("CreateRole", GetCreateRole),
		new LuaMethod("EnterGame", GetEnterGame),
		new LuaMethod("RoleLevelUp", GetRoleLevelUp),
		new LuaMethod("IntToEnum", IntToEnum),
	};
}
