using System;
using LuaInterface;

/// <summary>
/// Lua binding for DragSettingEvent: the OnDragCallback field, which Lua may set to a function, and
/// the OnDrag handler.
/// </summary>
public class DragSettingEventWrap
{
	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("OnDrag", OnDrag),
			new LuaMethod("New", _CreateDragSettingEvent),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		LuaField[] fields = new LuaField[]
		{
			new LuaField("OnDragCallback", get_OnDragCallback, set_OnDragCallback),
		};

		// Members registered for MonoBehaviour are reached through this class too.
		LuaScriptMgr.RegisterLib(L, "DragSettingEvent", typeof(DragSettingEvent), regs, fields, typeof(UnityEngine.MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateDragSettingEvent(IntPtr L)
	{
		// Components are added to a GameObject, not constructed; luaL_error does not return.
		LuaDLL.luaL_error(L, "DragSettingEvent class does not have a constructor function");
		return 0;
	}

	static Type classType = typeof(DragSettingEvent);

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
		DragSettingEvent obj = (DragSettingEvent)o;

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

		LuaScriptMgr.Push(L, obj.OnDragCallback);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_OnDragCallback(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		DragSettingEvent obj = (DragSettingEvent)o;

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

		LuaTypes funcType = LuaDLL.lua_type(L, 3);

		// Any value but a Lua function must already be a System.Action.
		// A Lua function is wrapped in one that calls it, in the state that set it, when fired.
		if (funcType != LuaTypes.LUA_TFUNCTION)
		{
			obj.OnDragCallback = (System.Action)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Action));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.ToLuaFunction(L, 3);
			obj.OnDragCallback = () =>
			{
				int top = func.BeginPCall();
				func.PCall(top, 0);
				func.EndPCall(top);
			};
		}

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnDrag(IntPtr L)
	{
		DragSettingEvent obj = (DragSettingEvent)LuaScriptMgr.GetUnityObjectSelf(L, 1, "DragSettingEvent");
		UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)LuaScriptMgr.GetNetObject(L, 2, typeof(UnityEngine.EventSystems.PointerEventData));
		obj.OnDrag(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
