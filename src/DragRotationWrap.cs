/*
 * Binds DragRotation to Lua: Register hands the class name, the method table and the field table
 * to LuaScriptMgr, and each callback then works on the Lua stack. Field accessors take the
 * component from slot 1 and, for setters, the new value from slot 3. The methods take the
 * component through GetUnityObjectSelf and pass their arguments on unchanged apart from number
 * casts. Every callback returns how many values it pushed, so getters, GetClassType and __eq
 * return 1 and the rest return 0.
 */
using System;
using LuaInterface;

/// <summary>
/// Lua binding for DragRotation: the rotation ratio, target and axis fields, SetRotationTarget and the
/// pointer handlers. Methods take the component in slot 1 and their arguments from slot 2.
/// </summary>
public class DragRotationWrap
{
	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("SetRotationTarget", SetRotationTarget),
			new LuaMethod("OnPointerDown", OnPointerDown),
			new LuaMethod("OnDrag", OnDrag),
			new LuaMethod("New", _CreateDragRotation),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		LuaField[] fields = new LuaField[]
		{
			new LuaField("rotationRatio", get_rotationRatio, set_rotationRatio),
			new LuaField("_rotationTarget", get__rotationTarget, set__rotationTarget),
			new LuaField("_rt", get__rt, set__rt),
		};

		// Members registered for MonoBehaviour are reached through this class too.
		LuaScriptMgr.RegisterLib(L, "DragRotation", typeof(DragRotation), regs, fields, typeof(UnityEngine.MonoBehaviour));
	}

	/// <summary>
	/// The attribute marks each callback as one that native Lua code calls, which AOT platforms
	/// need in order to give it a native entry point.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateDragRotation(IntPtr L)
	{
		// Components are added to a GameObject, not constructed; luaL_error does not return.
		LuaDLL.luaL_error(L, "DragRotation class does not have a constructor function");
		return 0;
	}

	static Type classType = typeof(DragRotation);

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_rotationRatio(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		DragRotation obj = (DragRotation)o;

		// When slot 1 holds no DragRotation, a table there is the class table itself, as in
		// DragRotation.rotationRatio, and gets the member-name error, while nil or another value
		// gets the index-on-nil error. luaL_error does not return, so the Push below runs only
		// with a component.
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name rotationRatio");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index rotationRatio on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.rotationRatio);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get__rotationTarget(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		DragRotation obj = (DragRotation)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name _rotationTarget");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index _rotationTarget on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj._rotationTarget);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get__rt(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		DragRotation obj = (DragRotation)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name _rt");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index _rt on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj._rt);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_rotationRatio(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		DragRotation obj = (DragRotation)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name rotationRatio");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index rotationRatio on a nil value");
			}
		}

		// The Lua number arrives as a double and is narrowed to float for the component's field.
		obj.rotationRatio = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set__rotationTarget(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		DragRotation obj = (DragRotation)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name _rotationTarget");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index _rotationTarget on a nil value");
			}
		}

		// Slot 3 is read as a Transform, so Lua must pass a Transform here, whereas
		// SetRotationTarget takes a GameObject.
		obj._rotationTarget = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Transform));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set__rt(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		DragRotation obj = (DragRotation)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name _rt");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index _rt on a nil value");
			}
		}

		// As with the axis in SetRotationTarget, the number is truncated toward zero, so 2.5
		// stores 2.
		obj._rt = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetRotationTarget(IntPtr L)
	{
		// The component comes from slot 1, and the target GameObject and the axis come from slots
		// 2 and 3, in the order SetRotationTarget takes them.
		DragRotation obj = (DragRotation)LuaScriptMgr.GetUnityObjectSelf(L, 1, "DragRotation");
		UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.GameObject));
		// Lua numbers are truncated toward zero, so an axis of 1.9 becomes 1.
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 3);
		obj.SetRotationTarget(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnPointerDown(IntPtr L)
	{
		DragRotation obj = (DragRotation)LuaScriptMgr.GetUnityObjectSelf(L, 1, "DragRotation");
		// PointerEventData is a plain managed class, not a UnityEngine.Object, so it is read with
		// GetNetObject instead of GetUnityObject.
		UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)LuaScriptMgr.GetNetObject(L, 2, typeof(UnityEngine.EventSystems.PointerEventData));
		obj.OnPointerDown(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnDrag(IntPtr L)
	{
		DragRotation obj = (DragRotation)LuaScriptMgr.GetUnityObjectSelf(L, 1, "DragRotation");
		UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)LuaScriptMgr.GetNetObject(L, 2, typeof(UnityEngine.EventSystems.PointerEventData));
		obj.OnDrag(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		// Unity's == counts a destroyed object as equal to null, and values that are not
		// UnityEngine.Object are null after as, so these cases compare equal.
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
