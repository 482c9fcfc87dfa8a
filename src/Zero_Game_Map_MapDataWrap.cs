/*
 * Exposes MapData instances to Lua through a zero-argument constructor, the AddLightMap and Reset
 * methods, and four properties. MapPath, MapDataPath and CallBack have both a getter and a setter,
 * while LigthMapPath has only a getter. The property accessors fetch the receiver from stack slot
 * 1 with GetLuaObject. When it is null they raise a Lua error whose message depends on whether
 * that slot holds a table. The methods fetch self with GetNetObjectSelf instead. Setters read the
 * assigned value from slot 3 and return no results.
 */
using System;
using Zero.Game.Map;
using LuaInterface;

public class Zero_Game_Map_MapDataWrap
{
	private static Type classType = typeof(MapData);

	public static void Register(IntPtr L)
	{
		LuaMethod[] methods =
		{
			new LuaMethod("AddLightMap", AddLightMap),
			new LuaMethod("Reset", Reset),
			new LuaMethod("New", _CreateZero_Game_Map_MapData),
			new LuaMethod("GetClassType", GetClassType),
		};

		// LigthMapPath has a null setter, so Lua can read it but not assign it.
		LuaField[] fields =
		{
			new LuaField("MapPath", get_MapPath, set_MapPath),
			new LuaField("MapDataPath", get_MapDataPath, set_MapDataPath),
			new LuaField("CallBack", get_CallBack, set_CallBack),
			new LuaField("LigthMapPath", get_LigthMapPath, null),
		};

		LuaScriptMgr.RegisterLib(L, "Zero.Game.Map.MapData", typeof(MapData), methods, fields, typeof(object));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateZero_Game_Map_MapData(IntPtr L)
	{
		// Only a call with no arguments builds a MapData. Any argument count above zero ends in
		// luaL_error.
		int count = LuaDLL.lua_gettop(L);

		if (count == 0)
		{
			MapData obj = new MapData();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}

		LuaDLL.luaL_error(L, "invalid arguments to method: Zero.Game.Map.MapData.New");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_MapPath(IntPtr L)
	{
		// Slot 1 is the object being indexed. When GetLuaObject yields null, the message tells two
		// cases apart: a Lua table is reported as an unknown member, and any other value as
		// indexing nil. Every accessor in this file repeats this check.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MapData obj = (MapData)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name MapPath");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index MapPath on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.MapPath);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_MapDataPath(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MapData obj = (MapData)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name MapDataPath");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index MapDataPath on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.MapDataPath);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_CallBack(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MapData obj = (MapData)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name CallBack");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index CallBack on a nil value");
			}
		}

		// The cast hands the Action to Push as a Delegate.
		LuaScriptMgr.Push(L, (Delegate)obj.CallBack);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_LigthMapPath(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MapData obj = (MapData)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name LigthMapPath");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index LigthMapPath on a nil value");
			}
		}

		// PushArray gives LigthMapPath to Lua as an array value.
		LuaScriptMgr.PushArray(L, obj.LigthMapPath);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_MapPath(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MapData obj = (MapData)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name MapPath");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index MapPath on a nil value");
			}
		}

		// Slot 2 holds the key and slot 3 the assigned value, which is read as a string.
		obj.MapPath = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_MapDataPath(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MapData obj = (MapData)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name MapDataPath");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index MapDataPath on a nil value");
			}
		}

		obj.MapDataPath = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_CallBack(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MapData obj = (MapData)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name CallBack");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index CallBack on a nil value");
			}
		}

		// A Lua function in slot 3 is wrapped in a closure. Any other value is converted by
		// GetNetObject to Action.
		LuaTypes funcType4 = LuaDLL.lua_type(L, 3);

		if (funcType4 != LuaTypes.LUA_TFUNCTION)
		{
			 obj.CallBack = (Action)LuaScriptMgr.GetNetObject(L, 3, typeof(Action));
		}
		else
		{
			// The closure captures the LuaFunction, so it stays referenced for as long as MapData
			// holds the delegate. Invoking CallBack calls the Lua function with no arguments and
			// ignores what it returns.
			LuaFunction func = LuaScriptMgr.ToLuaFunction(L, 3);
			obj.CallBack = () => 
			{
				func.Call();
			};
		}

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AddLightMap(IntPtr L)
	{
		// Self comes from slot 1 and the string from slot 2. The method returns no values to Lua.
		MapData obj = (MapData)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.Game.Map.MapData");
		System.String arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.AddLightMap(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Reset(IntPtr L)
	{
		// Takes only self and returns no values.
		MapData obj = (MapData)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.Game.Map.MapData");
		obj.Reset();
		return 0;
	}
}
