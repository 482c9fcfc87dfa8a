/*
 * Gives Lua the GrassType enum as a table with Type1, Type2 and IntToEnum, which Register
 * publishes under the enum's full name.
 */
using System;
using LuaInterface;

public class XG_Game_Map_Grass_GrassTypeWrap
{
	static LuaMethod[] enums = new LuaMethod[]
	{
		new LuaMethod("Type1", GetType1),
		new LuaMethod("Type2", GetType2),
		new LuaMethod("IntToEnum", IntToEnum),
	};

	public static void Register(IntPtr L)
	{
		LuaScriptMgr.RegisterLib(L, "MELRAVO.Game.Map.Grass.GrassType", typeof(MELRAVO.Game.Map.Grass.GrassType), enums);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetType1(IntPtr L)
	{
		LuaScriptMgr.Push(L, MELRAVO.Game.Map.Grass.GrassType.Type1);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetType2(IntPtr L)
	{
		LuaScriptMgr.Push(L, MELRAVO.Game.Map.Grass.GrassType.Type2);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// The number is truncated, so 1.8 becomes 1, and cast with no range check, so an int
		// outside the named members gives an unnamed GrassType value.
		int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
		MELRAVO.Game.Map.Grass.GrassType o = (MELRAVO.Game.Map.Grass.GrassType)arg0;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
