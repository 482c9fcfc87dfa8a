/*
 * Exposes the Grass component to Lua scripts: Register lists the method wrappers and field
 * accessors and hands them to LuaScriptMgr.RegisterLib under the Grass type's full name, with
 * MonoBehaviour as the base type. Each wrapper reads its receiver and arguments off the Lua stack,
 * calls or touches the C# member, pushes any result and returns the count of values pushed. Field
 * getters and setters share one null check that turns a missing receiver into a Lua error. Method
 * wrappers fetch the receiver through GetUnityObjectSelf instead. Register must run on a Lua state
 * before scripts can reach any of these names.
 */
using System;
using LuaInterface;

public class XG_Game_Map_GrassWrap
{
	public static void Register(IntPtr L)
	{
		// Each Lua name maps to a static wrapper below. "New" is bound to a function that only
		// raises an error, and "__eq" supplies the equality metamethod, so Lua == on two Grass
		// values goes through Lua_Eq.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("SetType", SetType),
			new LuaMethod("SetAction", SetAction),
			new LuaMethod("SetCollisionEnabled", SetCollisionEnabled),
			new LuaMethod("SetProtect", SetProtect),
			new LuaMethod("CheckCanBeAte", CheckCanBeAte),
			new LuaMethod("ManuallUpdate", ManuallUpdate),
			new LuaMethod("SetScale", SetScale),
			new LuaMethod("New", _CreateXG_Game_Map_Grass),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		// Each entry pairs a Lua-visible field name with its getter and setter. ccMotion, center
		// and radius pass null as setter, so Lua can read them but has no wrapper to assign them.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("id", get_id, set_id),
			new LuaField("volumn", get_volumn, set_volumn),
			new LuaField("isEffectStop", get_isEffectStop, set_isEffectStop),
			new LuaField("collisionLayer", get_collisionLayer, set_collisionLayer),
			new LuaField("bubbleCollisionLayer", get_bubbleCollisionLayer, set_bubbleCollisionLayer),
			new LuaField("modelLayer", get_modelLayer, set_modelLayer),
			new LuaField("faceLayer", get_faceLayer, set_faceLayer),
			new LuaField("haloLayer", get_haloLayer, set_haloLayer),
			new LuaField("collisionRange", get_collisionRange, set_collisionRange),
			new LuaField("ccMotion", get_ccMotion, null),
			new LuaField("center", get_center, null),
			new LuaField("radius", get_radius, null),
		};

		// The last argument names UnityEngine.MonoBehaviour as the base type given to RegisterLib
		// along with the method and field tables.
		LuaScriptMgr.RegisterLib(L, "MELRAVO.Game.Map.Grass", typeof(MELRAVO.Game.Map.Grass), regs, fields, typeof(UnityEngine.MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateXG_Game_Map_Grass(IntPtr L)
	{
		// luaL_error raises a Lua error, so a script calling New gets an error and never an
		// instance.
		LuaDLL.luaL_error(L, "MELRAVO.Game.Map.Grass class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		// Pushes the cached Type held in classType rather than evaluating typeof on each call, and
		// reports one return value.
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_id(IntPtr L)
	{
		// A getter receives the indexed value at stack slot 1; the field name at slot 2 is not
		// read. GetLuaObject maps slot 1 back to its C# object, and a non-null object of another
		// type makes the cast throw InvalidCastException.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Map.Grass obj = (MELRAVO.Game.Map.Grass)o;

		// A null object is split by the Lua type of slot 1: a table is reported as having no such
		// member, and anything else as indexing nil. luaL_error raises a Lua error, so the push
		// below runs only with a non-null obj. Every getter and setter in this class repeats this
		// check with its own field name.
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

		// Push picks the Lua representation from the value's C# type, and the getter reports one
		// value to Lua.
		LuaScriptMgr.Push(L, obj.id);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_volumn(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Map.Grass obj = (MELRAVO.Game.Map.Grass)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name volumn");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index volumn on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.volumn);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_isEffectStop(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Map.Grass obj = (MELRAVO.Game.Map.Grass)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name isEffectStop");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index isEffectStop on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.isEffectStop);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_collisionLayer(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Map.Grass obj = (MELRAVO.Game.Map.Grass)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name collisionLayer");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index collisionLayer on a nil value");
			}
		}

		// The four layer getters share this form and push the Transform held in the matching
		// field.
		LuaScriptMgr.Push(L, obj.collisionLayer);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_bubbleCollisionLayer(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Map.Grass obj = (MELRAVO.Game.Map.Grass)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name bubbleCollisionLayer");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index bubbleCollisionLayer on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.bubbleCollisionLayer);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_modelLayer(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Map.Grass obj = (MELRAVO.Game.Map.Grass)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name modelLayer");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index modelLayer on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.modelLayer);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_faceLayer(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Map.Grass obj = (MELRAVO.Game.Map.Grass)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name faceLayer");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index faceLayer on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.faceLayer);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_haloLayer(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Map.Grass obj = (MELRAVO.Game.Map.Grass)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name haloLayer");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index haloLayer on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.haloLayer);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_collisionRange(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Map.Grass obj = (MELRAVO.Game.Map.Grass)o;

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

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ccMotion(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Map.Grass obj = (MELRAVO.Game.Map.Grass)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name ccMotion");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index ccMotion on a nil value");
			}
		}

		// This field is read-only from Lua, because the field table gives ccMotion no setter;
		// center and radius below are the same.
		LuaScriptMgr.Push(L, obj.ccMotion);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_center(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Map.Grass obj = (MELRAVO.Game.Map.Grass)o;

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

		LuaScriptMgr.Push(L, obj.center);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_radius(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Map.Grass obj = (MELRAVO.Game.Map.Grass)o;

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

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_id(IntPtr L)
	{
		// A setter is called with the object at slot 1, the field name at slot 2 and the new value
		// at slot 3, which is why the value is read from index 3.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Map.Grass obj = (MELRAVO.Game.Map.Grass)o;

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

		// The Lua number arrives as a double that the int cast truncates toward zero: 2.9 becomes
		// 2 and -2.9 becomes -2. The setter returns 0 because an assignment pushes nothing.
		obj.id = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_volumn(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Map.Grass obj = (MELRAVO.Game.Map.Grass)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name volumn");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index volumn on a nil value");
			}
		}

		// The double is narrowed to float, so digits beyond float precision are dropped.
		obj.volumn = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_isEffectStop(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Map.Grass obj = (MELRAVO.Game.Map.Grass)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name isEffectStop");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index isEffectStop on a nil value");
			}
		}

		// GetBoolean reads slot 3 as the new flag.
		obj.isEffectStop = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_collisionLayer(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Map.Grass obj = (MELRAVO.Game.Map.Grass)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name collisionLayer");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index collisionLayer on a nil value");
			}
		}

		// GetUnityObject is asked for a Transform at slot 3, and the result is cast before
		// assignment. The bubble, model, face and halo layer setters below share this form,
		// differing only in the target field.
		obj.collisionLayer = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Transform));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_bubbleCollisionLayer(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Map.Grass obj = (MELRAVO.Game.Map.Grass)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name bubbleCollisionLayer");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index bubbleCollisionLayer on a nil value");
			}
		}

		obj.bubbleCollisionLayer = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Transform));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_modelLayer(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Map.Grass obj = (MELRAVO.Game.Map.Grass)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name modelLayer");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index modelLayer on a nil value");
			}
		}

		obj.modelLayer = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Transform));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_faceLayer(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Map.Grass obj = (MELRAVO.Game.Map.Grass)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name faceLayer");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index faceLayer on a nil value");
			}
		}

		obj.faceLayer = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Transform));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_haloLayer(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Map.Grass obj = (MELRAVO.Game.Map.Grass)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name haloLayer");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index haloLayer on a nil value");
			}
		}

		obj.haloLayer = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Transform));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_collisionRange(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Map.Grass obj = (MELRAVO.Game.Map.Grass)o;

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

		// This setter has the same shape as the Transform setters but requests and casts to
		// CollisionRange.
		obj.collisionRange = (MELRAVO.Game.Base.CollisionRange)LuaScriptMgr.GetUnityObject(L, 3, typeof(MELRAVO.Game.Base.CollisionRange));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetType(IntPtr L)
	{
		// A method wrapper fetches the receiver from slot 1 with GetUnityObjectSelf, passing the
		// full type name, and reads its arguments from slot 2 onward.
		MELRAVO.Game.Map.Grass obj = (MELRAVO.Game.Map.Grass)LuaScriptMgr.GetUnityObjectSelf(L, 1, "MELRAVO.Game.Map.Grass");
		// The argument is read as a .NET object of the enum type and then cast. Values pushed by
		// the GrassType wrapper's getters or IntToEnum fit here.
		MELRAVO.Game.Map.Grass.GrassType arg0 = (MELRAVO.Game.Map.Grass.GrassType)LuaScriptMgr.GetNetObject(L, 2, typeof(MELRAVO.Game.Map.Grass.GrassType));
		obj.SetType(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetAction(IntPtr L)
	{
		MELRAVO.Game.Map.Grass obj = (MELRAVO.Game.Map.Grass)LuaScriptMgr.GetUnityObjectSelf(L, 1, "MELRAVO.Game.Map.Grass");
		// This wrapper follows the same pattern as SetType, with GrassActionType values such as
		// those from the GrassActionType wrapper.
		MELRAVO.Game.Map.Grass.GrassActionType arg0 = (MELRAVO.Game.Map.Grass.GrassActionType)LuaScriptMgr.GetNetObject(L, 2, typeof(MELRAVO.Game.Map.Grass.GrassActionType));
		obj.SetAction(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetCollisionEnabled(IntPtr L)
	{
		MELRAVO.Game.Map.Grass obj = (MELRAVO.Game.Map.Grass)LuaScriptMgr.GetUnityObjectSelf(L, 1, "MELRAVO.Game.Map.Grass");
		// GetBoolean reads slot 2 as the flag that is passed straight to SetCollisionEnabled.
		bool arg0 = LuaScriptMgr.GetBoolean(L, 2);
		obj.SetCollisionEnabled(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetProtect(IntPtr L)
	{
		MELRAVO.Game.Map.Grass obj = (MELRAVO.Game.Map.Grass)LuaScriptMgr.GetUnityObjectSelf(L, 1, "MELRAVO.Game.Map.Grass");
		// SetProtect takes no arguments, so only the receiver is read from the stack.
		obj.SetProtect();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CheckCanBeAte(IntPtr L)
	{
		MELRAVO.Game.Map.Grass obj = (MELRAVO.Game.Map.Grass)LuaScriptMgr.GetUnityObjectSelf(L, 1, "MELRAVO.Game.Map.Grass");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		// The argument is truncated to int, as in set_id. The wrapper returns 0, so Lua receives
		// no value from this call.
		obj.CheckCanBeAte(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ManuallUpdate(IntPtr L)
	{
		MELRAVO.Game.Map.Grass obj = (MELRAVO.Game.Map.Grass)LuaScriptMgr.GetUnityObjectSelf(L, 1, "MELRAVO.Game.Map.Grass");
		// The Lua number is narrowed to float and passed to ManuallUpdate, and nothing is pushed
		// back.
		float arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
		obj.ManuallUpdate(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetScale(IntPtr L)
	{
		MELRAVO.Game.Map.Grass obj = (MELRAVO.Game.Map.Grass)LuaScriptMgr.GetUnityObjectSelf(L, 1, "MELRAVO.Game.Map.Grass");
		// The scale factor is narrowed to float: 1.5 stays exactly 1.5, while 0.1 becomes the
		// nearest float.
		float arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
		obj.SetScale(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		// The "as" casts turn anything that is not a UnityEngine.Object into null, so two
		// non-Unity values compare equal.
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// This uses UnityEngine.Object's overloaded ==, which also treats a destroyed object as
		// equal to null.
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	/// <summary>
	/// GetClassType reads this static field, which is initialized once when the class is first
	/// used.
	/// </summary>
	static Type classType = typeof(MELRAVO.Game.Map.Grass);
}
