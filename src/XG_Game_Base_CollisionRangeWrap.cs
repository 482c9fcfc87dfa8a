/*
 * Exposes the CollisionRange component to Lua: Register gathers static callbacks into a method
 * table and a field table and hands both to LuaScriptMgr.RegisterLib under the type's full name,
 * with MonoBehaviour as the base type. Each callback reads its arguments from the Lua stack of
 * state L, forwards them to the component, pushes any result and returns how many values it
 * pushed. Field getters find the instance in stack slot 1, and setters read the new value from
 * slot 3, following Lua's object, key, value argument order for index and assignment.
 */
using System;
using LuaInterface;

public class XG_Game_Base_CollisionRangeWrap
{
	/// <summary>
	/// Cached Type object that GetClassType pushes back to Lua.
	/// </summary>
	static Type classType = typeof(MELRAVO.Game.Base.CollisionRange);

	public static void Register(IntPtr L)
	{
		LuaMethod[] reg = new LuaMethod[]
		{
			new LuaMethod("SetRangeObj", SetRangeObj),
			new LuaMethod("New", _CreateXG_Game_Base_CollisionRange),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		// iradius has a null setter, so Lua can read it but not assign it; the other three fields
		// can be read and written.
		LuaField[] field = new LuaField[]
		{
			new LuaField("rangeObj", get_rangeObj, set_rangeObj),
			new LuaField("permeability", get_permeability, set_permeability),
            new LuaField("onDestroyed", get_onDestroyed, set_onDestroyed),
	        new LuaField("iradius", get_iradius, null),
        };

		LuaScriptMgr.RegisterLib(L, "MELRAVO.Game.Base.CollisionRange", typeof(MELRAVO.Game.Base.CollisionRange), reg, field, typeof(UnityEngine.MonoBehaviour));
	}

	/// <summary>
	/// Lua cannot construct this component: New always raises a Lua error and pushes nothing.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateXG_Game_Base_CollisionRange(IntPtr L)
	{
		LuaDLL.luaL_error(L, "MELRAVO.Game.Base.CollisionRange class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	/// <summary>
	/// When slot 1 does not resolve to a CollisionRange, the error text separates two cases: a Lua
	/// table means the member name is unknown there, and any other value is reported as indexing
	/// nil.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_rangeObj(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Base.CollisionRange obj = (MELRAVO.Game.Base.CollisionRange)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name rangeObj");
			else
				LuaDLL.luaL_error(L, "attempt to index rangeObj on a nil value");
		}

		LuaScriptMgr.Push(L, obj.rangeObj);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_permeability(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Base.CollisionRange obj = (MELRAVO.Game.Base.CollisionRange)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name permeability");
			else
				LuaDLL.luaL_error(L, "attempt to index permeability on a nil value");
		}

		LuaScriptMgr.Push(L, obj.permeability);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_onDestroyed(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Base.CollisionRange obj = (MELRAVO.Game.Base.CollisionRange)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name onDestroyed");
			else
				LuaDLL.luaL_error(L, "attempt to index onDestroyed on a nil value");
		}

		LuaScriptMgr.Push(L, obj.onDestroyed);
		return 1;
	}

	/// <summary>
	/// iradius is pushed with PushObject instead of the typed Push overloads that the other getters
	/// use.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_iradius(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Base.CollisionRange obj = (MELRAVO.Game.Base.CollisionRange)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name iradius");
			else
				LuaDLL.luaL_error(L, "attempt to index iradius on a nil value");
		}

		LuaScriptMgr.PushObject(L, obj.iradius);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_rangeObj(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Base.CollisionRange obj = (MELRAVO.Game.Base.CollisionRange)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name rangeObj");
			else
				LuaDLL.luaL_error(L, "attempt to index rangeObj on a nil value");
		}

		// Slot 3 is read as a UnityEngine.Transform and assigned straight to rangeObj.
		obj.rangeObj = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Transform));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_permeability(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Base.CollisionRange obj = (MELRAVO.Game.Base.CollisionRange)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name permeability");
			else
				LuaDLL.luaL_error(L, "attempt to index permeability on a nil value");
		}

		// The int cast truncates the Lua number toward zero, so 2.9 stores 2 and -1.5 stores -1.
		obj.permeability = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_onDestroyed(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Base.CollisionRange obj = (MELRAVO.Game.Base.CollisionRange)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name onDestroyed");
			else
				LuaDLL.luaL_error(L, "attempt to index onDestroyed on a nil value");
		}

		// A Lua function is wrapped in a C# closure; any other value is read as an existing
		// DestroyHandler delegate object.
		LuaTypes funcType = LuaDLL.lua_type(L, 3);

		if (funcType != LuaTypes.LUA_TFUNCTION)
		{
			obj.onDestroyed = (MELRAVO.Game.Base.CollisionRange.DestroyHandler)LuaScriptMgr.GetNetObject(L, 3, typeof(MELRAVO.Game.Base.CollisionRange.DestroyHandler));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.ToLuaFunction(L, 3);
			// The closure keeps both func and the state L from this call. Each time the handler
			// fires, it pushes the destroyed CollisionRange as the only argument and runs the
			// function in protected mode. EndPCall then resets the stack to top.
			obj.onDestroyed = (MELRAVO.Game.Base.CollisionRange param0) =>
			{
				int top = func.BeginPCall();
				LuaScriptMgr.Push(L, param0);
				func.PCall(top, 1);
				func.EndPCall(top);
			};
		}

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetRangeObj(IntPtr L)
	{
		// The method is called with colon syntax, so slot 1 holds the component itself and slot 2
		// holds the ICircleRange passed to SetRangeObj.
		MELRAVO.Game.Base.CollisionRange obj = (MELRAVO.Game.Base.CollisionRange)LuaScriptMgr.GetUnityObjectSelf(L, 1, "MELRAVO.Game.Base.CollisionRange");
		MELRAVO.Game.Base.ICircleRange arg0 = (MELRAVO.Game.Base.ICircleRange)LuaScriptMgr.GetNetObject(L, 2, typeof(MELRAVO.Game.Base.ICircleRange));
		obj.SetRangeObj(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		// The comparison uses UnityEngine.Object's equality operator, so a destroyed component
		// compares equal to a null operand. Values that are not Unity objects both become null
		// through the as casts, so they compare equal.
		UnityEngine.Object o1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object o2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		bool o3 = o1 == o2;
		LuaScriptMgr.Push(L, o3);
		return 1;
	}
}
