/*
 * Gives Lua the UpMoveCancelEvent component. Register maps three forwarded pointer handlers and
 * four fields onto static callbacks. The three callback fields accept either a System.Action or a
 * Lua function. A Lua function is kept as a LuaFunction inside a new Action, so the component can
 * fire it later from C# with no arguments. moveDisTrigger passes between a Lua number and a float.
 * Getters read self from slot 1, setters take the new value from slot 3, and each callback returns
 * the count of values it pushed.
 */
using System;
using LuaInterface;

/// <summary>
/// Lua binding for UpMoveCancelEvent: the down, up and cancel callbacks, which Lua may set to
/// functions, the move distance that cancels, and the pointer handlers.
/// </summary>
public class UpMoveCancelEventWrap
{
	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("OnPointerDown", OnPointerDown),
			new LuaMethod("OnPointerUp", OnPointerUp),
			new LuaMethod("OnDrag", OnDrag),
			new LuaMethod("New", _CreateUpMoveCancelEvent),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		// Each LuaField pairs the name Lua sees with its getter and setter. The names match the
		// component's members exactly, case included.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("OnPointerDownCallback", get_OnPointerDownCallback, set_OnPointerDownCallback),
			new LuaField("OnPointerUpCallback", get_OnPointerUpCallback, set_OnPointerUpCallback),
			new LuaField("OnCancelEvent", get_OnCancelEvent, set_OnCancelEvent),
			new LuaField("moveDisTrigger", get_moveDisTrigger, set_moveDisTrigger),
		};

		// Members registered for MonoBehaviour are reached through this class too.
		LuaScriptMgr.RegisterLib(L, "UpMoveCancelEvent", typeof(UpMoveCancelEvent), regs, fields, typeof(UnityEngine.MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateUpMoveCancelEvent(IntPtr L)
	{
		// Components are added to a GameObject, not constructed; luaL_error does not return.
		LuaDLL.luaL_error(L, "UpMoveCancelEvent class does not have a constructor function");
		return 0;
	}

	static Type classType = typeof(UpMoveCancelEvent);

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_OnPointerDownCallback(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UpMoveCancelEvent obj = (UpMoveCancelEvent)o;

		// Null here means slot 1 was not an UpMoveCancelEvent. The message tells a plain table
		// (unknown member) apart from nil, and luaL_error leaves the call, so obj is never
		// dereferenced while null.
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name OnPointerDownCallback");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index OnPointerDownCallback on a nil value");
			}
		}

		// The Action is pushed as it stands, so a Lua function set earlier comes back as its
		// wrapping Action, not as the original function.
		LuaScriptMgr.Push(L, obj.OnPointerDownCallback);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_OnPointerUpCallback(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UpMoveCancelEvent obj = (UpMoveCancelEvent)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name OnPointerUpCallback");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index OnPointerUpCallback on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.OnPointerUpCallback);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_OnCancelEvent(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UpMoveCancelEvent obj = (UpMoveCancelEvent)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name OnCancelEvent");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index OnCancelEvent on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.OnCancelEvent);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_moveDisTrigger(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UpMoveCancelEvent obj = (UpMoveCancelEvent)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name moveDisTrigger");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index moveDisTrigger on a nil value");
			}
		}

		// moveDisTrigger is a float on the component, and Lua receives it as a number.
		LuaScriptMgr.Push(L, obj.moveDisTrigger);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_OnPointerDownCallback(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UpMoveCancelEvent obj = (UpMoveCancelEvent)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name OnPointerDownCallback");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index OnPointerDownCallback on a nil value");
			}
		}

		// Slot 3 holds the assigned value (slot 2 is the key). Its Lua type picks the branch, and
		// nil, like any other non-function, takes the first one.
		LuaTypes funcType = LuaDLL.lua_type(L, 3);

		// Any value but a Lua function must already be a System.Action.
		// A Lua function is wrapped in one that calls it, in the state that set it, when fired.
		if (funcType != LuaTypes.LUA_TFUNCTION)
		{
			obj.OnPointerDownCallback = (System.Action)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Action));
		}
		else
		{
			// The returned LuaFunction is captured by the closure below, so it lives as long as
			// the Action does.
			LuaFunction func = LuaScriptMgr.ToLuaFunction(L, 3);
			obj.OnPointerDownCallback = () =>
			{
				// The call is bracketed by BeginPCall and EndPCall with the same top value. PCall
				// is given 0 because the Action has no arguments to forward.
				int top = func.BeginPCall();
				func.PCall(top, 0);
				func.EndPCall(top);
			};
		}

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_OnPointerUpCallback(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UpMoveCancelEvent obj = (UpMoveCancelEvent)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name OnPointerUpCallback");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index OnPointerUpCallback on a nil value");
			}
		}

		LuaTypes funcType = LuaDLL.lua_type(L, 3);

		// Any value but a Lua function must already be a System.Action.
		// A Lua function is wrapped in one that calls it, in the state that set it, when fired.
		if (funcType != LuaTypes.LUA_TFUNCTION)
		{
			// These are the same two branches as OnPointerDownCallback. Each assignment replaces
			// the previous callback instead of adding to it.
			obj.OnPointerUpCallback = (System.Action)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Action));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.ToLuaFunction(L, 3);
			obj.OnPointerUpCallback = () =>
			{
				int top = func.BeginPCall();
				func.PCall(top, 0);
				func.EndPCall(top);
			};
		}

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_OnCancelEvent(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UpMoveCancelEvent obj = (UpMoveCancelEvent)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name OnCancelEvent");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index OnCancelEvent on a nil value");
			}
		}

		LuaTypes funcType = LuaDLL.lua_type(L, 3);

		// Any value but a Lua function must already be a System.Action.
		// A Lua function is wrapped in one that calls it, in the state that set it, when fired.
		if (funcType != LuaTypes.LUA_TFUNCTION)
		{
			// This replaces any earlier cancel callback, including one set from C#.
			obj.OnCancelEvent = (System.Action)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Action));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.ToLuaFunction(L, 3);
			obj.OnCancelEvent = () =>
			{
				int top = func.BeginPCall();
				func.PCall(top, 0);
				func.EndPCall(top);
			};
		}

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_moveDisTrigger(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UpMoveCancelEvent obj = (UpMoveCancelEvent)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name moveDisTrigger");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index moveDisTrigger on a nil value");
			}
		}

		// GetNumber reads a Lua number as a double, and the cast narrows it to float. For example,
		// 10.123456789 becomes about 10.12346.
		obj.moveDisTrigger = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnPointerDown(IntPtr L)
	{
		// Slot 1 is self from a colon call and slot 2 is the PointerEventData, so Lua can feed a
		// press to the component directly.
		UpMoveCancelEvent obj = (UpMoveCancelEvent)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UpMoveCancelEvent");
		UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)LuaScriptMgr.GetNetObject(L, 2, typeof(UnityEngine.EventSystems.PointerEventData));
		obj.OnPointerDown(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnPointerUp(IntPtr L)
	{
		UpMoveCancelEvent obj = (UpMoveCancelEvent)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UpMoveCancelEvent");
		UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)LuaScriptMgr.GetNetObject(L, 2, typeof(UnityEngine.EventSystems.PointerEventData));
		obj.OnPointerUp(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnDrag(IntPtr L)
	{
		// This has the same shape as OnPointerDown and OnPointerUp: self, then the event data,
		// with nothing returned to Lua.
		UpMoveCancelEvent obj = (UpMoveCancelEvent)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UpMoveCancelEvent");
		UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)LuaScriptMgr.GetNetObject(L, 2, typeof(UnityEngine.EventSystems.PointerEventData));
		obj.OnDrag(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// Unity's == treats destroyed components as null, so two destroyed ones, or a destroyed
		// one and nil, compare equal.
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
