/*
 * Binds the FPS component to Lua with one read-write field, textCtrl, plus type lookup and
 * equality; New raises an error rather than creating a component. The getter and the setter run
 * the same null check on the indexed object before touching the field.
 */
using System;
using LuaInterface;
using UnityEngine;
using UnityEngine.UI;
using MELRAVO.Game.Utils;

public class XG_Game_Utils_FPSWrap
{
	public static void Register(IntPtr L)
	{
		LuaMethod[] array = new LuaMethod[]
		{
			new LuaMethod("New", _CreateXG_Game_Utils_FPS),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq)
		};
		LuaField[] fields = new LuaField[]
		{
			new LuaField("textCtrl", get_textCtrl, set_textCtrl)
		};
		LuaScriptMgr.RegisterLib(L, "MELRAVO.Game.Utils.FPS", typeof(FPS), array, fields, typeof(MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateXG_Game_Utils_FPS(IntPtr L)
	{
		LuaDLL.luaL_error(L, "MELRAVO.Game.Utils.FPS class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, XG_Game_Utils_FPSWrap.classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_textCtrl(IntPtr L)
	{
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		FPS fps = (FPS)luaObject;
		// A null self means either a Lua table lacking this member or a nil value, and the error
		// message says which.
		if (fps == null)
		{
			LuaTypes luaTypes = LuaDLL.lua_type(L, 1);
			if (luaTypes == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name textCtrl");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index textCtrl on a nil value");
			}
		}
		LuaScriptMgr.Push(L, fps.textCtrl);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_textCtrl(IntPtr L)
	{
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		FPS fps = (FPS)luaObject;
		if (fps == null)
		{
			LuaTypes luaTypes = LuaDLL.lua_type(L, 1);
			if (luaTypes == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name textCtrl");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index textCtrl on a nil value");
			}
		}
		// For an assignment Lua passes the object, the key and then the value, so the new Text
		// comes from index 3, not 2.
		fps.textCtrl = (Text)LuaScriptMgr.GetUnityObject(L, 3, typeof(Text));
		return 0;
	}

	private static Type classType = typeof(FPS);

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Lua_Eq(IntPtr L)
	{
		// Unity's == on the converted objects decides the result, with non-Unity values turned
		// into null first.
		UnityEngine.Object x = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object y = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		bool b = x == y;
		LuaScriptMgr.Push(L, b);
		return 1;
	}
}
