/*
 * Exposes the PointerDeselectEvent component to Lua: its OnDeselect method, a field holding a
 * parameterless System.Action callback, and __eq, with MonoBehaviour as the base type. The
 * callback setter accepts either a Lua function or an existing .NET Action. It turns a Lua
 * function into a C# delegate that the component can invoke like any other Action.
 */
using System;
using LuaInterface;

public class PointerDeselectEventWrap
{
	private static System.Type classType = typeof(PointerDeselectEvent);

	public static void Register(System.IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("OnDeselect", OnDeselect),
			new LuaMethod("New", _CreatePointerDeselectEvent),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		LuaField[] fields = new LuaField[]
		{
			new LuaField("OnPointerDeselectCallback", get_OnPointerDeselectCallback, set_OnPointerDeselectCallback),
		};

		LuaScriptMgr.RegisterLib(L, "PointerDeselectEvent", typeof(PointerDeselectEvent), regs, fields, typeof(UnityEngine.MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreatePointerDeselectEvent(IntPtr L)
	{
		// The component cannot be constructed from Lua; luaL_error ends the call with this
		// message.
		LuaDLL.luaL_error(L, "PointerDeselectEvent class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_OnPointerDeselectCallback(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PointerDeselectEvent obj = (PointerDeselectEvent)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name OnPointerDeselectCallback");
			else
				LuaDLL.luaL_error(L, "attempt to index OnPointerDeselectCallback on a nil value");
		}

		// Pushes whatever delegate is stored. If the setter built it from a Lua function, this is
		// the wrapping C# closure, not the original Lua function.
		LuaScriptMgr.Push(L, obj.OnPointerDeselectCallback);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_OnPointerDeselectCallback(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PointerDeselectEvent obj = (PointerDeselectEvent)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name OnPointerDeselectCallback");
			else
				LuaDLL.luaL_error(L, "attempt to index OnPointerDeselectCallback on a nil value");
		}

		// The Lua type of slot 3 chooses the path: a Lua function gets wrapped, and any other
		// value must already be a System.Action.
		LuaTypes funcType = LuaDLL.lua_type(L, 3);

		if (funcType != LuaTypes.LUA_TFUNCTION)
			obj.OnPointerDeselectCallback = (System.Action)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Action));
		else
		{
			// The closure holds this LuaFunction and calls it with no arguments each time the
			// Action runs, discarding any results. The assignment replaces the earlier callback
			// instead of adding to it.
			LuaFunction func = LuaScriptMgr.ToLuaFunction(L, 3);
			obj.OnPointerDeselectCallback = () =>
			{
				func.Call();
			};
		}

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnDeselect(IntPtr L)
	{
		PointerDeselectEvent obj = (PointerDeselectEvent)LuaScriptMgr.GetUnityObjectSelf(L, 1, "PointerDeselectEvent");
		// Slot 2 must hold a .NET BaseEventData object.
		UnityEngine.EventSystems.BaseEventData arg0 = (UnityEngine.EventSystems.BaseEventData)LuaScriptMgr.GetNetObject(L, 2, typeof(UnityEngine.EventSystems.BaseEventData));
		obj.OnDeselect(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		UnityEngine.Object left = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object right = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// A destroyed component compares equal to null here because of Unity's overloaded ==.
		bool o = left == right;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
