/*
 * Exposes TweenScale to Lua by handing LuaScriptMgr a table of methods and a table of field
 * accessors. Each accessor takes the component from stack slot 1, raises a Lua error when it is
 * missing, and then reads or writes one member. Setters read the new value from slot 3. Errors go
 * through luaL_error, so execution stops there instead of falling through to the member access.
 */
using System;
using LuaInterface;

/// <summary>
/// Lua binding for TweenScale: the curve, the end time, the onReset callback, which Lua may set to a
/// function, and SetTweenScaleStart with or without its time argument.
/// </summary>
public class TweenScaleWrap
{
	/// <summary>
	/// Register must run against the Lua state before scripts can reach TweenScale. The names in
	/// both arrays are the keys that Lua code indexes.
	/// </summary>
	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("SetTweenScaleStart", SetTweenScaleStart),
			new LuaMethod("New", _CreateTweenScale),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		LuaField[] fields = new LuaField[]
		{
			new LuaField("animCurve", get_animCurve, set_animCurve),
			new LuaField("endTime", get_endTime, set_endTime),
			new LuaField("onReset", get_onReset, set_onReset),
		};

		// Members registered for MonoBehaviour are reached through this class too.
		LuaScriptMgr.RegisterLib(L, "TweenScale", typeof(TweenScale), regs, fields, typeof(UnityEngine.MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateTweenScale(IntPtr L)
	{
		// Components are added to a GameObject, not constructed; luaL_error does not return.
		LuaDLL.luaL_error(L, "TweenScale class does not have a constructor function");
		return 0;
	}

	/// <summary>
	/// Cached type that GetClassType pushes as the script-side handle for the class.
	/// </summary>
	static Type classType = typeof(TweenScale);

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_animCurve(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		TweenScale obj = (TweenScale)o;

		// A table in slot 1 means the lookup came from a class table rather than an instance, so
		// the name is reported as unknown. Anything else is treated as indexing nil.
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name animCurve");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index animCurve on a nil value");
			}
		}

		// Reached only with a non-null obj, because luaL_error raises and leaves the function.
		LuaScriptMgr.PushObject(L, obj.animCurve);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_endTime(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		TweenScale obj = (TweenScale)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name endTime");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index endTime on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.endTime);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_onReset(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		TweenScale obj = (TweenScale)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name onReset");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index onReset on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.onReset);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_animCurve(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		TweenScale obj = (TweenScale)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name animCurve");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index animCurve on a nil value");
			}
		}

		// In a __newindex call the stack holds object, key and value, so the value is in slot 3.
		// The key in slot 2 is already implied by which setter runs.
		obj.animCurve = (UnityEngine.AnimationCurve)LuaScriptMgr.GetNetObject(L, 3, typeof(UnityEngine.AnimationCurve));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_endTime(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		TweenScale obj = (TweenScale)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name endTime");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index endTime on a nil value");
			}
		}

		// Lua numbers arrive as double and are narrowed to float here. For example, 0.1 becomes
		// the nearest float to 0.1.
		obj.endTime = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_onReset(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		TweenScale obj = (TweenScale)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name onReset");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index onReset on a nil value");
			}
		}

		LuaTypes funcType = LuaDLL.lua_type(L, 3);

		// Any value but a Lua function must already be a TweenScale.ResetHandle.
		// A Lua function is wrapped in one that calls it, in the state that set it, when fired.
		if (funcType != LuaTypes.LUA_TFUNCTION)
		{
			obj.onReset = (TweenScale.ResetHandle)LuaScriptMgr.GetNetObject(L, 3, typeof(TweenScale.ResetHandle));
		}
		else
		{
			// The Lua function is converted to a handle once, at set time. The closure keeps both
			// that handle and this L, so it can call back later.
			LuaFunction func = LuaScriptMgr.ToLuaFunction(L, 3);
			obj.onReset = (UnityEngine.GameObject param0) =>
			{
				// BeginPCall records the stack top. EndPCall returns the stack to that mark, so
				// each firing leaves the stack as it found it.
				int top = func.BeginPCall();
				LuaScriptMgr.Push(L, param0);
				// The 1 is the argument count, which is only the GameObject pushed just above.
				func.PCall(top, 1);
				func.EndPCall(top);
			};
		}

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetTweenScaleStart(IntPtr L)
	{
		TweenScale obj = (TweenScale)LuaScriptMgr.GetUnityObjectSelf(L, 1, "TweenScale");
		// The time argument is optional, as in C#: without it the method's default applies.
		int count = LuaDLL.lua_gettop(L);

		// The count includes self in slot 1. With 3 values the call has self plus two numbers;
		// with 4 it also has the time argument. Any other count raises an error.
		if (count == 3)
		{
			float arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
			float arg1 = (float)LuaScriptMgr.GetNumber(L, 3);
			obj.SetTweenScaleStart(arg0, arg1);
		}
		else if (count == 4)
		{
			float arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
			float arg1 = (float)LuaScriptMgr.GetNumber(L, 3);
			float arg2 = (float)LuaScriptMgr.GetNumber(L, 4);
			obj.SetTweenScaleStart(arg0, arg1, arg2);
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: TweenScale.SetTweenScaleStart");
		}

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		// A value that is not a UnityEngine.Object becomes null. Unity's overloaded == then lets a
		// destroyed component compare equal to nil.
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
