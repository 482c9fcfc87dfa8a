/*
 * Exposes the PointerDownEvent component to Lua by handing LuaScriptMgr.RegisterLib a table of
 * callable functions and a table of property accessors under the Lua name PointerDownEvent. Every
 * accessor fetches the component from Lua stack slot 1 and raises a Lua error when that yields
 * null. A getter pushes the member's value; a setter stores the value found in slot 3. The four
 * pointer methods take a PointerEventData from slot 2 and call the component's matching handler,
 * so a script can run those handlers itself. Construction from Lua is refused, so scripts only
 * ever work with components that already exist.
 */
using LuaInterface;

public class PointerDownEventWrap
{
	public static void Register(System.IntPtr L)
	{
		// Names on the left are what Lua scripts call. The "__eq" entry uses Lua's equality
		// metamethod name, so == between two wrapped objects runs Lua_Eq.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("OnPointerDown", OnPointerDown),
			new LuaMethod("OnPointerUp", OnPointerUp),
			new LuaMethod("OnPointerExit", OnPointerExit),
			new LuaMethod("OnPointerClick", OnPointerClick),
			new LuaMethod("New", _CreatePointerDownEvent),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		// Each entry pairs a getter with a setter: reading obj.interval in Lua runs get_interval,
		// and assigning obj.interval = 0.5 runs set_interval.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("OnPointerDownCallback", get_OnPointerDownCallback, set_OnPointerDownCallback),
			new LuaField("OnPointerUpCallback", get_OnPointerUpCallback, set_OnPointerUpCallback),
			new LuaField("OnPointerExitCallback", get_OnPointerExitCallback, set_OnPointerExitCallback),
			new LuaField("OnPointerPressedCallback", get_OnPointerPressedCallback, set_OnPointerPressedCallback),
			new LuaField("OnPointerClickCallback", get_OnPointerClickCallback, set_OnPointerClickCallback),
			new LuaField("interval", get_interval, set_interval),
			new LuaField("clickOrPressedTime", get_clickOrPressedTime, set_clickOrPressedTime),
			new LuaField("isPointDown", get_isPointDown, set_isPointDown),
		};

		// UnityEngine.MonoBehaviour is passed as the parent type of this library.
		LuaScriptMgr.RegisterLib(L, "PointerDownEvent", typeof(PointerDownEvent), regs, fields, typeof(UnityEngine.MonoBehaviour));
	}

	/// <summary>
	/// The attribute lets Mono's ahead-of-time builds pass this static method to native Lua as a
	/// callback; every wrapper method here carries it. Each one returns the number of values it
	/// leaves on the Lua stack.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreatePointerDownEvent(System.IntPtr L)
	{
		// Always raises a Lua error, so PointerDownEvent.New() fails and Lua can only use existing
		// components.
		LuaDLL.luaL_error(L, "PointerDownEvent class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetClassType(System.IntPtr L)
	{
		// Pushes the cached Type from classType; the 1 tells Lua one value was returned.
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_OnPointerDownCallback(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		// A non-null object of another type throws InvalidCastException at this cast instead of
		// reaching the null check.
		PointerDownEvent obj = (PointerDownEvent)o;

		// The Lua type of slot 1 picks the message: a table gets an unknown-member error, anything
		// else, such as nil, gets a nil-index error.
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

		// The stored delegate is pushed as is; a callback set from Lua comes back as the C#
		// closure, not the original Lua function.
		LuaScriptMgr.Push(L, obj.OnPointerDownCallback);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_OnPointerUpCallback(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PointerDownEvent obj = (PointerDownEvent)o;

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

		// Same lookup and error path as get_OnPointerDownCallback, for the up callback.
		LuaScriptMgr.Push(L, obj.OnPointerUpCallback);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_OnPointerExitCallback(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PointerDownEvent obj = (PointerDownEvent)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name OnPointerExitCallback");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index OnPointerExitCallback on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.OnPointerExitCallback);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_OnPointerPressedCallback(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PointerDownEvent obj = (PointerDownEvent)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name OnPointerPressedCallback");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index OnPointerPressedCallback on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.OnPointerPressedCallback);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_OnPointerClickCallback(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PointerDownEvent obj = (PointerDownEvent)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name OnPointerClickCallback");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index OnPointerClickCallback on a nil value");
			}
		}

		// Same lookup and error path as the other callback getters.
		LuaScriptMgr.Push(L, obj.OnPointerClickCallback);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_interval(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PointerDownEvent obj = (PointerDownEvent)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name interval");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index interval on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.interval);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_clickOrPressedTime(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PointerDownEvent obj = (PointerDownEvent)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name clickOrPressedTime");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index clickOrPressedTime on a nil value");
			}
		}

		// Pushed as a Lua number.
		LuaScriptMgr.Push(L, obj.clickOrPressedTime);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_isPointDown(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PointerDownEvent obj = (PointerDownEvent)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name isPointDown");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index isPointDown on a nil value");
			}
		}

		// Pushed as a Lua boolean; set_isPointDown can overwrite this state from Lua.
		LuaScriptMgr.Push(L, obj.isPointDown);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_OnPointerDownCallback(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PointerDownEvent obj = (PointerDownEvent)o;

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

		// Slot 3 holds the assigned value. A Lua function is wrapped in a parameterless C#
		// closure; any other value goes through GetNetObject and the cast to System.Action.
		LuaTypes funcType3 = LuaDLL.lua_type(L, 3);

		if (funcType3 != LuaTypes.LUA_TFUNCTION)
		{
			 // Assignment replaces any earlier callback; delegates are not chained.
			 obj.OnPointerDownCallback = (System.Action)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Action));
		}
		else
		{
			// The closure holds this LuaFunction for as long as the component keeps the delegate.
			// It calls the function with no arguments, so the Lua handler receives no pointer
			// data.
			LuaFunction func = LuaScriptMgr.ToLuaFunction(L, 3);
			obj.OnPointerDownCallback = ()=>
			{
				func.Call();
			};
		}

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_OnPointerUpCallback(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PointerDownEvent obj = (PointerDownEvent)o;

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

		LuaTypes funcType3 = LuaDLL.lua_type(L, 3);

		if (funcType3 != LuaTypes.LUA_TFUNCTION)
		{
			 obj.OnPointerUpCallback = (System.Action)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Action));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.ToLuaFunction(L, 3);
			obj.OnPointerUpCallback = ()=>
			{
				func.Call();
			};
		}

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_OnPointerExitCallback(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PointerDownEvent obj = (PointerDownEvent)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name OnPointerExitCallback");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index OnPointerExitCallback on a nil value");
			}
		}

		LuaTypes funcType3 = LuaDLL.lua_type(L, 3);

		if (funcType3 != LuaTypes.LUA_TFUNCTION)
		{
			 obj.OnPointerExitCallback = (System.Action)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Action));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.ToLuaFunction(L, 3);
			obj.OnPointerExitCallback = ()=>
			{
				func.Call();
			};
		}

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_OnPointerPressedCallback(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PointerDownEvent obj = (PointerDownEvent)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name OnPointerPressedCallback");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index OnPointerPressedCallback on a nil value");
			}
		}

		LuaTypes funcType3 = LuaDLL.lua_type(L, 3);

		if (funcType3 != LuaTypes.LUA_TFUNCTION)
		{
			 obj.OnPointerPressedCallback = (System.Action)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Action));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.ToLuaFunction(L, 3);
			obj.OnPointerPressedCallback = ()=>
			{
				func.Call();
			};
		}

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_OnPointerClickCallback(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PointerDownEvent obj = (PointerDownEvent)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name OnPointerClickCallback");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index OnPointerClickCallback on a nil value");
			}
		}

		LuaTypes funcType3 = LuaDLL.lua_type(L, 3);

		if (funcType3 != LuaTypes.LUA_TFUNCTION)
		{
			 obj.OnPointerClickCallback = (System.Action)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Action));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.ToLuaFunction(L, 3);
			obj.OnPointerClickCallback = ()=>
			{
				func.Call();
			};
		}

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_interval(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PointerDownEvent obj = (PointerDownEvent)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name interval");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index interval on a nil value");
			}
		}

		// GetNumber returns a double that is narrowed to float, so 0.1 from Lua is stored as about
		// 0.100000001.
		obj.interval = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_clickOrPressedTime(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PointerDownEvent obj = (PointerDownEvent)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name clickOrPressedTime");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index clickOrPressedTime on a nil value");
			}
		}

		// Narrowed to float the same way as interval.
		obj.clickOrPressedTime = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_isPointDown(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PointerDownEvent obj = (PointerDownEvent)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name isPointDown");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index isPointDown on a nil value");
			}
		}

		// Slot 3 is read as a Lua boolean.
		obj.isPointDown = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnPointerDown(System.IntPtr L)
	{
		// Unlike the accessors, self comes from GetUnityObjectSelf, which is given the type name;
		// slot 2 is converted to PointerEventData.
		PointerDownEvent obj = (PointerDownEvent)LuaScriptMgr.GetUnityObjectSelf(L, 1, "PointerDownEvent");
		UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)LuaScriptMgr.GetNetObject(L, 2, typeof(UnityEngine.EventSystems.PointerEventData));
		// Runs the component's own handler with whatever PointerEventData the script passed.
		obj.OnPointerDown(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnPointerUp(System.IntPtr L)
	{
		PointerDownEvent obj = (PointerDownEvent)LuaScriptMgr.GetUnityObjectSelf(L, 1, "PointerDownEvent");
		UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)LuaScriptMgr.GetNetObject(L, 2, typeof(UnityEngine.EventSystems.PointerEventData));
		obj.OnPointerUp(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnPointerExit(System.IntPtr L)
	{
		PointerDownEvent obj = (PointerDownEvent)LuaScriptMgr.GetUnityObjectSelf(L, 1, "PointerDownEvent");
		UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)LuaScriptMgr.GetNetObject(L, 2, typeof(UnityEngine.EventSystems.PointerEventData));
		obj.OnPointerExit(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnPointerClick(System.IntPtr L)
	{
		PointerDownEvent obj = (PointerDownEvent)LuaScriptMgr.GetUnityObjectSelf(L, 1, "PointerDownEvent");
		UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)LuaScriptMgr.GetNetObject(L, 2, typeof(UnityEngine.EventSystems.PointerEventData));
		// Same pattern as OnPointerDown, for a click.
		obj.OnPointerClick(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(System.IntPtr L)
	{
		// Both operands are read as UnityEngine.Object; any other value becomes null through as.
		UnityEngine.Object self = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
        UnityEngine.Object obj = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
        // Unity's overloaded == treats a destroyed object as equal to null, so two destroyed
        // components compare true, and two references to one live component also give true.
        bool o = self == obj;
        LuaScriptMgr.Push(L, o);
		return 1;
	}
    /// <summary>
    /// Cached Type that GetClassType pushes.
    /// </summary>
    static System.Type classType = typeof(PointerDownEvent);
}
