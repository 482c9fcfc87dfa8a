/*
 * Gives Lua the GrassActionType enum: Register publishes a table whose Undef, Idle, Run and
 * Warning entries each push that value, plus IntToEnum for converting a number.
 */
using System;
using LuaInterface;

public class XG_Game_Map_Grass_GrassActionTypeWrap
{
	/// <summary>
	/// The static initializer builds this array, so it is ready before Register uses it.
	/// </summary>
	static LuaMethod[] enums = new LuaMethod[]
	{
		new LuaMethod("Undef", GetUndef),
		new LuaMethod("Idle", GetIdle),
		new LuaMethod("Run", GetRun),
		new LuaMethod("Warning", GetWarning),
		new LuaMethod("IntToEnum", IntToEnum),
	};

	public static void Register(IntPtr L)
	{
		LuaScriptMgr.RegisterLib(L, "MELRAVO.Game.Map.Grass.GrassActionType", typeof(MELRAVO.Game.Map.Grass.GrassActionType), enums);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetUndef(IntPtr L)
	{
		LuaScriptMgr.Push(L, MELRAVO.Game.Map.Grass.GrassActionType.Undef);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetIdle(IntPtr L)
	{
		LuaScriptMgr.Push(L, MELRAVO.Game.Map.Grass.GrassActionType.Idle);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetRun(IntPtr L)
	{
		LuaScriptMgr.Push(L, MELRAVO.Game.Map.Grass.GrassActionType.Run);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetWarning(IntPtr L)
	{
		LuaScriptMgr.Push(L, MELRAVO.Game.Map.Grass.GrassActionType.Warning);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// lua_tonumber yields a double that the cast truncates. The enum cast accepts any int, so
		// 7 becomes an unnamed GrassActionType value rather than an error.
		int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
		MELRAVO.Game.Map.Grass.GrassActionType o = (MELRAVO.Game.Map.Grass.GrassActionType)arg0;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
