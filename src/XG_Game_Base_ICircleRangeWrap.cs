/*
 * Publishes the ICircleRange type to Lua with read access only: center and radius have getters and
 * null setters, and New always raises an error, so scripts can inspect ranges they get elsewhere
 * but cannot create or change them. RegisterLib receives no base type.
 */
using System;
using LuaInterface;

public class XG_Game_Base_ICircleRangeWrap
{
	static Type classType = typeof(MELRAVO.Game.Base.ICircleRange);

	public static void Register(IntPtr L)
	{
		LuaMethod[] reg = new LuaMethod[]
		{
			new LuaMethod("New", _CreateXG_Game_Base_ICircleRange),
			new LuaMethod("GetClassType", GetClassType),
		};

		LuaField[] field = new LuaField[]
		{
	        new LuaField("center", get_center, null),
			new LuaField("radius", get_radius, null),
		};

		LuaScriptMgr.RegisterLib(L, "MELRAVO.Game.Base.ICircleRange", typeof(MELRAVO.Game.Base.ICircleRange), reg, field, null);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateXG_Game_Base_ICircleRange(IntPtr L)
	{
		LuaDLL.luaL_error(L, "MELRAVO.Game.Base.ICircleRange class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	/// <summary>
	/// Each getter takes the range from slot 1. If that fails, it reports an unknown member for a
	/// Lua table, or a nil index for anything else, before reading the property.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_center(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Base.ICircleRange obj = (MELRAVO.Game.Base.ICircleRange)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name center");
			else
				LuaDLL.luaL_error(L, "attempt to index center on a nil value");
		}

		LuaScriptMgr.Push(L, obj.center);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_radius(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Base.ICircleRange obj = (MELRAVO.Game.Base.ICircleRange)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name radius");
			else
				LuaDLL.luaL_error(L, "attempt to index radius on a nil value");
		}

		LuaScriptMgr.Push(L, obj.radius);
		return 1;
	}
}
