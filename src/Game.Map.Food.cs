/*
 * Exposes the Unity component Food to Lua. Register builds one table of method callbacks and one
 * table of field getter and setter pairs, then passes both to LuaScriptMgr.RegisterLib under the
 * type's full name. Each callback receives the Lua state, reads its inputs from fixed stack slots,
 * works on the C# object and returns the number of values it pushed back to Lua. All getters and
 * setters share one guard for a missing object, and the static classType field backs GetClassType.
 */
using UnityEngine;
using System;
using LuaInterface;

/// <summary>
/// Binds MELRAVO.Game.Map.Food to Lua under a MonoBehaviour base, so inherited component members
/// resolve through that base's registration.
/// </summary>
public class XG_Game_Map_FoodWrap
{
	public static void Register(IntPtr L)
	{
		// The __eq entry makes Lua's == between two Food userdata run Lua_Eq whenever the two
		// values are not raw-equal.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("CopyInfos", CopyInfos),
			new LuaMethod("AddTweenPosCallback", AddTweenPosCallback),
			new LuaMethod("New", _CreateXG_Game_Map_Food),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		// A field with a null setter, as center and radius have, can be read from Lua but has no
		// setter here to handle assignment.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("id", get_id, set_id),
			new LuaField("type", get_type, set_type),
			new LuaField("collisionRange", get_collisionRange, set_collisionRange),
			new LuaField("tweenPosCom", get_tweenPosCom, set_tweenPosCom),
			new LuaField("sprRenderer", get_sprRenderer, set_sprRenderer),
			new LuaField("center", get_center, null),
			new LuaField("radius", get_radius, null),
		};

		LuaScriptMgr.RegisterLib(L, "MELRAVO.Game.Map.Food", typeof(MELRAVO.Game.Map.Food), regs, fields, typeof(MonoBehaviour));
	}

	/// <summary>
	/// New raises a Lua error on every call, so Lua scripts cannot construct a Food and have to
	/// obtain existing components instead.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateXG_Game_Map_Food(IntPtr L)
	{
		LuaDLL.luaL_error(L, "MELRAVO.Game.Map.Food class does not have a constructor function");
		return 0;
	}

	/// <summary>
	/// Returns one value: the System.Type cached in classType, which gives Lua a handle to the C#
	/// type itself.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_id(IntPtr L)
	{
		// Getters run with the indexed value in slot 1; when that slot yields no Food object, the
		// null check below reports the error.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Map.Food obj = (MELRAVO.Game.Map.Food)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			// A table in slot 1 means the member was looked up on a plain Lua table, such as the
			// class table, instead of an instance, so it is reported as an unknown member; any
			// other value, nil included, gets the nil-index message.
			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name id");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index id on a nil value");
			}
		}

		// luaL_error raises a Lua error, so this push runs only when obj is non-null.
		LuaScriptMgr.Push(L, obj.id);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_type(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Map.Food obj = (MELRAVO.Game.Map.Food)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name type");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index type on a nil value");
			}
		}

		// Casting to System.Enum makes overload resolution see an enum instead of the concrete
		// FoodType when the value is pushed.
		LuaScriptMgr.Push(L, (System.Enum)obj.type);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_collisionRange(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Map.Food obj = (MELRAVO.Game.Map.Food)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name collisionRange");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index collisionRange on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.collisionRange);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_tweenPosCom(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Map.Food obj = (MELRAVO.Game.Map.Food)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name tweenPosCom");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index tweenPosCom on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.tweenPosCom);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_sprRenderer(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Map.Food obj = (MELRAVO.Game.Map.Food)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name sprRenderer");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index sprRenderer on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.sprRenderer);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_center(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Map.Food obj = (MELRAVO.Game.Map.Food)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name center");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index center on a nil value");
			}
		}

		// center and radius are registered without setters, so they are the read-only members of
		// this binding.
		LuaScriptMgr.Push(L, obj.center);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_radius(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Map.Food obj = (MELRAVO.Game.Map.Food)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name radius");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index radius on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.radius);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_id(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Map.Food obj = (MELRAVO.Game.Map.Food)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name id");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index id on a nil value");
			}
		}

		// Setters are called in __newindex form (object, key, value), so the new value sits in
		// slot 3; GetNumber returns a double, and the int cast truncates toward zero, so 4.9
		// stores 4 and -1.5 stores -1.
		obj.id = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_type(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Map.Food obj = (MELRAVO.Game.Map.Food)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name type");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index type on a nil value");
			}
		}

		// The value is fetched with GetNetObject against the FoodType type and then unboxed by the
		// cast.
		obj.type = (MELRAVO.Game.Map.FoodType)LuaScriptMgr.GetNetObject(L, 3, typeof(MELRAVO.Game.Map.FoodType));
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_collisionRange(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Map.Food obj = (MELRAVO.Game.Map.Food)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name collisionRange");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index collisionRange on a nil value");
			}
		}

		// Component fields are read with GetUnityObject for their exact type, and the field then
		// holds a reference to that same component instance, which C# and Lua now share.
		obj.collisionRange = (MELRAVO.Game.Base.CollisionRange)LuaScriptMgr.GetUnityObject(L, 3, typeof(MELRAVO.Game.Base.CollisionRange));
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_tweenPosCom(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Map.Food obj = (MELRAVO.Game.Map.Food)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name tweenPosCom");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index tweenPosCom on a nil value");
			}
		}

		obj.tweenPosCom = (TweenPosition)LuaScriptMgr.GetUnityObject(L, 3, typeof(TweenPosition));
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_sprRenderer(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Map.Food obj = (MELRAVO.Game.Map.Food)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name sprRenderer");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index sprRenderer on a nil value");
			}
		}

		obj.sprRenderer = (UnityEngine.SpriteRenderer)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.SpriteRenderer));
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CopyInfos(IntPtr L)
	{
		// GetUnityObjectSelf checks slot 1 against the type name, so a wrong or missing self is
		// reported under that name; arguments start at slot 2, so Lua calls this with colon
		// syntax.
		object o = LuaScriptMgr.GetUnityObjectSelf(L, 1, "MELRAVO.Game.Map.Food");
		MELRAVO.Game.Map.Food obj = (MELRAVO.Game.Map.Food)o;
		// The source Food is read from slot 2 as a Unity object of the same type.
		MELRAVO.Game.Map.Food arg0 = (MELRAVO.Game.Map.Food)LuaScriptMgr.GetUnityObject(L, 2, typeof(MELRAVO.Game.Map.Food));
		obj.CopyInfos(arg0);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int AddTweenPosCallback(IntPtr L)
	{
		object o = LuaScriptMgr.GetUnityObjectSelf(L, 1, "MELRAVO.Game.Map.Food");
		MELRAVO.Game.Map.Food obj = (MELRAVO.Game.Map.Food)o;
		// Takes no Lua arguments beyond self and returns no values to Lua.
		obj.AddTweenPosCallback();
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		// Both operands go through an as cast to UnityEngine.Object, so a value of any other type
		// becomes null before the comparison; the == used is UnityEngine.Object's overloaded
		// operator.
		UnityEngine.Object o1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object o2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		bool o = o1 == o2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	/// <summary>
	/// Set once at type initialization and read by every GetClassType call.
	/// </summary>
	static Type classType = typeof(MELRAVO.Game.Map.Food);
}
