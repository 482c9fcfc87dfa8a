/*
 * Exposes the PointerselectEvent component to Lua through LuaInterface. Register passes a table of
 * methods and one property accessor pair to LuaScriptMgr.RegisterLib. After that, Lua calls enter
 * the static callbacks below with the Lua state pointer. Each callback reads its arguments from
 * the Lua stack by position (1 is the instance) and returns how many results it pushed.
 */
using System;
using LuaInterface;

public class PointerselectEventWrap
{
	static Type classType = typeof(PointerselectEvent);

	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("OnSelect", OnSelect),
			new LuaMethod("New", _CreatePointerselectEvent),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		LuaField[] fields = new LuaField[]
		{
			new LuaField("OnPointerSelectCallback", get_OnPointerSelectCallback, set_OnPointerSelectCallback),
		};

		LuaScriptMgr.RegisterLib(L, "PointerselectEvent", typeof(PointerselectEvent), regs, fields, typeof(UnityEngine.MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreatePointerselectEvent(IntPtr L)
	{
		// Lua code cannot create this component through New, so this reports an error instead of
		// building an object.
		LuaDLL.luaL_error(L, "PointerselectEvent class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_OnPointerSelectCallback(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PointerselectEvent obj = (PointerselectEvent)o;

		if (obj == null)
		{
			// A table receiver means the member lookup failed, while any other null receiver is
			// reported as indexing a nil value.
			LuaTypes type = LuaDLL.lua_type(L, 1);

			if (type == LuaTypes.LUA_TTABLE)
			{
				 LuaDLL.luaL_error(L, "unknown member name OnPointerSelectCallback");
			}
			else
			{
				 LuaDLL.luaL_error(L, "attempt to index OnPointerSelectCallback on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.OnPointerSelectCallback);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_OnPointerSelectCallback(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PointerselectEvent obj = (PointerselectEvent)o;

		if (obj == null)
		{
			LuaTypes type = LuaDLL.lua_type(L, 1);
			if (type == LuaTypes.LUA_TTABLE)
			{
				 LuaDLL.luaL_error(L, "unknown member name OnPointerSelectCallback");
			}
			else
			{
				 LuaDLL.luaL_error(L, "attempt to index OnPointerSelectCallback on a nil value");
			}
		}

		// Stack slot 3 holds the value being assigned.
		LuaTypes funcType = LuaDLL.lua_type(L, 3);

		if (funcType != LuaTypes.LUA_TFUNCTION)
		{
			 // A value that is not a Lua function is converted as an existing .NET Action.
			 obj.OnPointerSelectCallback = (Action)LuaScriptMgr.GetNetObject(L, 3, typeof(Action));	
		}
		else
		{
			// A Lua function is wrapped in a parameterless Action that calls it with no arguments.
			LuaFunction func = LuaScriptMgr.ToLuaFunction(L, 3);
			obj.OnPointerSelectCallback = ()=>
			{
				func.Call();
			};
		}	
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnSelect(IntPtr L)
	{
		PointerselectEvent obj = (PointerselectEvent)LuaScriptMgr.GetUnityObjectSelf(L, 1, "PointerselectEvent");
		UnityEngine.EventSystems.BaseEventData arg0 = (UnityEngine.EventSystems.BaseEventData)LuaScriptMgr.GetNetObject(L, 2, typeof(UnityEngine.EventSystems.BaseEventData));
		obj.OnSelect(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		// The `as` casts turn non-Unity values into null, so two such values compare equal.
		// Unity's overloaded == also treats a destroyed object as equal to null.
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
