/*
 * Exposes MapItem to Lua as a set of methods plus one read-only Done flag. Each method wrapper
 * fetches self from stack slot 1, converts any argument found in slot 2, forwards the call and
 * returns nothing to Lua. StartLoad takes a MapData, the three OK methods each take a LoadResult,
 * and Update takes a number. The wrappers themselves impose no order on these calls.
 */
using System;
using Zero.Game.Map;
using LuaInterface;

public class Zero_Game_Map_MapItemWrap
{
	private static Type classType = typeof(MapItem);

	public static void Register(IntPtr L)
	{
		LuaMethod[] methods =
		{
			new LuaMethod("StartLoad", StartLoad),
			new LuaMethod("ReLoad", ReLoad),
			new LuaMethod("MapOK", MapOK),
			new LuaMethod("LightMapOK", LightMapOK),
			new LuaMethod("MapDataOK", MapDataOK),
			new LuaMethod("TotalOK", TotalOK),
			new LuaMethod("Cancel", Cancel),
			new LuaMethod("UnInstal", UnInstal),
			new LuaMethod("Update", Update),
			new LuaMethod("Dispose", Dispose),
			new LuaMethod("New", _CreateZero_Game_Map_MapItem),
			new LuaMethod("GetClassType", GetClassType),
		};

		// Done is the only field and has no setter, so Lua can read it but not assign it.
		LuaField[] fields =
		{
			new LuaField("Done", get_Done, null),
		};

		LuaScriptMgr.RegisterLib(L, "Zero.Game.Map.MapItem", typeof(MapItem), methods, fields, typeof(object));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateZero_Game_Map_MapItem(IntPtr L)
	{
		// Construction accepts no arguments, so a call such as MapItem.New(x) raises the error
		// below.
		int count = LuaDLL.lua_gettop(L);

		if (count == 0)
		{
			MapItem obj = new MapItem();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}

		LuaDLL.luaL_error(L, "invalid arguments to method: Zero.Game.Map.MapItem.New");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Done(IntPtr L)
	{
		// Slot 1 is the indexed object. A null result leads to a Lua error whose wording depends
		// on whether slot 1 held a table.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MapItem obj = (MapItem)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name Done");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index Done on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.Done);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int StartLoad(IntPtr L)
	{
		MapItem obj = (MapItem)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.Game.Map.MapItem");
		// GetNetObject converts slot 2 by requested type to MapData, and the result goes straight
		// to StartLoad.
		MapData arg0 = (MapData)LuaScriptMgr.GetNetObject(L, 2, typeof(MapData));
		obj.StartLoad(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReLoad(IntPtr L)
	{
		MapItem obj = (MapItem)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.Game.Map.MapItem");
		obj.ReLoad();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int MapOK(IntPtr L)
	{
		MapItem obj = (MapItem)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.Game.Map.MapItem");
		// The LoadResult is taken from slot 2 by type. LightMapOK and MapDataOK do the same, so
		// all three take the same kind of argument.
		Zero.ZeroEngine.Base.LoadResult arg0 = (Zero.ZeroEngine.Base.LoadResult)LuaScriptMgr.GetNetObject(L, 2, typeof(Zero.ZeroEngine.Base.LoadResult));
		obj.MapOK(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LightMapOK(IntPtr L)
	{
		MapItem obj = (MapItem)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.Game.Map.MapItem");
		Zero.ZeroEngine.Base.LoadResult arg0 = (Zero.ZeroEngine.Base.LoadResult)LuaScriptMgr.GetNetObject(L, 2, typeof(Zero.ZeroEngine.Base.LoadResult));
		obj.LightMapOK(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int MapDataOK(IntPtr L)
	{
		MapItem obj = (MapItem)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.Game.Map.MapItem");
		Zero.ZeroEngine.Base.LoadResult arg0 = (Zero.ZeroEngine.Base.LoadResult)LuaScriptMgr.GetNetObject(L, 2, typeof(Zero.ZeroEngine.Base.LoadResult));
		obj.MapDataOK(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int TotalOK(IntPtr L)
	{
		MapItem obj = (MapItem)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.Game.Map.MapItem");
		obj.TotalOK();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Cancel(IntPtr L)
	{
		MapItem obj = (MapItem)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.Game.Map.MapItem");
		obj.Cancel();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int UnInstal(IntPtr L)
	{
		MapItem obj = (MapItem)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.Game.Map.MapItem");
		obj.UnInstal();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Update(IntPtr L)
	{
		MapItem obj = (MapItem)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.Game.Map.MapItem");
		// The value from GetNumber is narrowed to float before Update. For example, 0.016 becomes
		// the nearest float, about 0.0160000008.
		float arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
		obj.Update(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Dispose(IntPtr L)
	{
		// Dispose is exposed as an ordinary method, and the wrapper only forwards the call.
		MapItem obj = (MapItem)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.Game.Map.MapItem");
		obj.Dispose();
		return 0;
	}
}
