/*
 * Exposes the WatchGameEvent component to Lua as the "WatchGameEvent" library, whose base type is
 * MonoBehaviour. Each static callback reads its arguments from the Lua stack at L, casts slot 1 to
 * the component, calls the matching member, and returns how many values it pushed back. Register
 * must run before scripts use the library. Lua cannot create instances, because New only raises an
 * error.
 */
using System;
using LuaInterface;

public class WatchGameEventWrap
{
	public static void Register(IntPtr L)
	{
        // The "__eq" entry supplies Lua's equality operator, backed by Lua_Eq.
        LuaMethod[] regs = new LuaMethod[]
        {
            new LuaMethod("OnDrag", OnDrag),
            new LuaMethod("SetWatchGameRectPos", SetWatchGameRectPos),
            new LuaMethod("SetWatchGameRectSize", SetWatchGameRectSize),
            new LuaMethod("New", _CreateWatchGameEvent),
            new LuaMethod("GetClassType", GetClassType),
            new LuaMethod("__eq", Lua_Eq),
        };
        LuaField[] fields = new LuaField[]
        {
            new LuaField("OnDragCallback", get_OnDragCallback, set_OnDragCallback),
        };

		LuaScriptMgr.RegisterLib(L, "WatchGameEvent", typeof(WatchGameEvent), regs, fields, typeof(UnityEngine.MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateWatchGameEvent(IntPtr L)
	{
		LuaDLL.luaL_error(L, "WatchGameEvent class does not have a constructor function");
		return 0;
	}

	static Type classType = typeof(WatchGameEvent);

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_OnDragCallback(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		WatchGameEvent obj = (WatchGameEvent)o;

		// A table in slot 1 means the member is missing, and any other value counts as nil.
		// luaL_error does not return, so the push below runs only for a real component.
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name OnDragCallback");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index OnDragCallback on a nil value");
			}
		}

		LuaScriptMgr.Push(L, (Delegate)obj.OnDragCallback);

		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_OnDragCallback(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		WatchGameEvent obj = (WatchGameEvent)o;

		if (obj == null) 
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name OnDragCallback");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index OnDragCallback on a nil value");
			}
		}

		// Slot 3 holds the assigned value, since slot 2 is the key. A non-function is converted to
		// a .NET Action. A Lua function is wrapped in a closure that calls it with no arguments
		// each time the callback fires.
		LuaTypes argType = LuaDLL.lua_type(L, 3);
		
		if (argType != LuaTypes.LUA_TFUNCTION)
		{
			obj.OnDragCallback = (System.Action)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Action));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.ToLuaFunction(L, 3);
			obj.OnDragCallback = () =>
			{
				func.Call();
			};
		}

		return 0;
	}
    
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnDrag(IntPtr L)
	{
		WatchGameEvent obj = (WatchGameEvent)LuaScriptMgr.GetUnityObjectSelf(L, 1, "WatchGameEvent");
        UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)LuaScriptMgr.GetNetObject(L, 2, typeof(UnityEngine.EventSystems.PointerEventData));
		obj.OnDrag(arg0);
		return 0;
	}
    
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetWatchGameRectPos(IntPtr L)
	{
		WatchGameEvent obj = (WatchGameEvent)LuaScriptMgr.GetUnityObjectSelf(L, 1, "WatchGameEvent");
        UnityEngine.Vector3 arg0 = LuaScriptMgr.GetVector3(L, 2);
		obj.SetWatchGameRectPos(arg0);
		return 0;
	}
    
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetWatchGameRectSize(IntPtr L)
	{
		WatchGameEvent obj = (WatchGameEvent)LuaScriptMgr.GetUnityObjectSelf(L, 1, "WatchGameEvent");
        // Lua numbers come back as double and are narrowed to float here.
        System.Single arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
		obj.SetWatchGameRectSize(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// Unity's overloaded == runs here, so a destroyed object equals null. Values that are not
		// Unity objects become null through as, so two such values compare true.
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
