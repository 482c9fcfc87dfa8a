/*
 * Gives Lua access to the ElementAtlasesMgr singleton. New always raises an error, so the
 * read-only static Instance field is the only way Lua gets an object. Through it, scripts call
 * LoadAtlases with a callback and look up sprites by an integer key as an array, a list or a
 * string-keyed dictionary. Each method takes self from slot 1 and its argument from slot 2.
 */
using System;
using System.Collections.Generic;
using LuaInterface;

public class XG_Game_Map_ElementAtlasesMgrWrap
{
	static Type classType = typeof(MELRAVO.Game.Map.ElementAtlasesMgr);

	public static void Register(IntPtr L)
	{
		LuaMethod[] reg = new LuaMethod[]
		{
			new LuaMethod("LoadAtlases", LoadAtlases),
			new LuaMethod("GetSpriteArrayList", GetSpriteArrayList),
			new LuaMethod("GetSpriteList", GetSpriteList),
			new LuaMethod("GetSpriteDict", GetSpriteDict),
			new LuaMethod("New", _CreateXG_Game_Map_ElementAtlasesMgr),
			new LuaMethod("GetClassType", GetClassType),
		};

		LuaField[] field = new LuaField[]
		{
			new LuaField("Instance", get_Instance, null),
        };

		LuaScriptMgr.RegisterLib(L, "MELRAVO.Game.Map.ElementAtlasesMgr", typeof(MELRAVO.Game.Map.ElementAtlasesMgr), reg, field, typeof(object));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateXG_Game_Map_ElementAtlasesMgr(IntPtr L)
	{
		LuaDLL.luaL_error(L, "MELRAVO.Game.Map.ElementAtlasesMgr class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Instance(IntPtr L)
	{
		LuaScriptMgr.PushObject(L, MELRAVO.Game.Map.ElementAtlasesMgr.Instance);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LoadAtlases(IntPtr L)
	{
		MELRAVO.Game.Map.ElementAtlasesMgr obj = (MELRAVO.Game.Map.ElementAtlasesMgr)LuaScriptMgr.GetNetObjectSelf(L, 1, "MELRAVO.Game.Map.ElementAtlasesMgr");
		System.Action arg0 = null;
		// A Lua function in slot 2 is wrapped in an Action that calls it with no arguments; any
		// other value is read as an existing System.Action object.
		LuaTypes funcType2 = LuaDLL.lua_type(L, 2);

		if (funcType2 != LuaTypes.LUA_TFUNCTION)
		{
			arg0 = (System.Action)LuaScriptMgr.GetNetObject(L, 2, typeof(System.Action));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 2);
			// The wrapper captures func, so the Lua function stays referenced while the Action is
			// held; any values the call returns are dropped.
			arg0 = () =>
			{
				func.Call();
			};
		}

		obj.LoadAtlases(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetSpriteArrayList(IntPtr L)
	{
		MELRAVO.Game.Map.ElementAtlasesMgr obj = (MELRAVO.Game.Map.ElementAtlasesMgr)LuaScriptMgr.GetNetObjectSelf(L, 1, "MELRAVO.Game.Map.ElementAtlasesMgr");
		// The Lua number is cast to int, so 4.9 selects key 4; GetSpriteList and GetSpriteDict
		// truncate their key the same way.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		UnityEngine.Sprite[] o = obj.GetSpriteArrayList(arg0);
		// The array goes through PushArray, while the list and dictionary below are pushed as
		// single objects with PushObject.
		LuaScriptMgr.PushArray(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetSpriteList(IntPtr L)
	{
		MELRAVO.Game.Map.ElementAtlasesMgr obj = (MELRAVO.Game.Map.ElementAtlasesMgr)LuaScriptMgr.GetNetObjectSelf(L, 1, "MELRAVO.Game.Map.ElementAtlasesMgr");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		System.Collections.Generic.List<UnityEngine.Sprite> o = obj.GetSpriteList(arg0);
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetSpriteDict(IntPtr L)
	{
		MELRAVO.Game.Map.ElementAtlasesMgr obj = (MELRAVO.Game.Map.ElementAtlasesMgr)LuaScriptMgr.GetNetObjectSelf(L, 1, "MELRAVO.Game.Map.ElementAtlasesMgr");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		System.Collections.Generic.Dictionary<string, UnityEngine.Sprite> o = obj.GetSpriteDict(arg0);
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}
}
