/*
 * Exposes TweenPosition to Lua as "TweenPosition". Register lists SetTweenPosition and the
 * duration and onDisappear fields, and the Lua runtime calls the static functions below with the
 * state L. Field functions take the component from stack index 1 and, when setting, the value from
 * index 3; they raise a Lua error if the component is missing. A Lua function given to onDisappear
 * is wrapped in a delegate that calls back into Lua with the disappearing GameObject.
 */
using System;
using LuaInterface;

/// <summary>
/// Lua binding for TweenPosition: the duration, the onDisappear callback, which Lua may set to a
/// function, and SetTweenPosition.
/// </summary>
public class TweenPositionWrap
{
	public static void Register(IntPtr L)
	{
		// New is listed so that a Lua call to it gives a clear error instead of a missing method.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("SetTweenPosition", SetTweenPosition),
			new LuaMethod("New", _CreateTweenPosition),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		// Both fields are readable and writable from Lua.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("duration", get_duration, set_duration),
			new LuaField("onDisappear", get_onDisappear, set_onDisappear),
		};

		// Members registered for MonoBehaviour are reached through this class too.
		LuaScriptMgr.RegisterLib(L, "TweenPosition", typeof(TweenPosition), regs, fields, typeof(UnityEngine.MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateTweenPosition(IntPtr L)
	{
		// Components are added to a GameObject, not constructed; luaL_error does not return.
		LuaDLL.luaL_error(L, "TweenPosition class does not have a constructor function");
		return 0;
	}

	static Type classType = typeof(TweenPosition);

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_duration(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		TweenPosition obj = (TweenPosition)o;

		// A table without this member and a nil value give different Lua errors; either way
		// luaL_error does not return, so obj is not null below.
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name duration");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index duration on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.duration);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_onDisappear(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		TweenPosition obj = (TweenPosition)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name onDisappear");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index onDisappear on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.onDisappear);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_duration(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		TweenPosition obj = (TweenPosition)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name duration");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index duration on a nil value");
			}
		}

		// GetNumber yields a Lua number as a double, narrowed here to float; 0.25 stays 0.25,
		// while very precise values lose digits.
		obj.duration = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_onDisappear(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		TweenPosition obj = (TweenPosition)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name onDisappear");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index onDisappear on a nil value");
			}
		}

		// The value's type decides between taking a ready delegate and wrapping a Lua function.
		LuaTypes funcType = LuaDLL.lua_type(L, 3);

		// Any value but a Lua function must already be a TweenPosition.DisappearHandle.
		// A Lua function is wrapped in one that calls it, in the state that set it, when fired.
		if (funcType != LuaTypes.LUA_TFUNCTION)
		{
			obj.onDisappear = (TweenPosition.DisappearHandle)LuaScriptMgr.GetNetObject(L, 3, typeof(TweenPosition.DisappearHandle));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.ToLuaFunction(L, 3);
			// The lambda matches the one GameObject parameter of DisappearHandle and passes that
			// object to the Lua function as its only argument.
			obj.onDisappear = (UnityEngine.GameObject param0) =>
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
	static int SetTweenPosition(IntPtr L)
	{
		TweenPosition obj = (TweenPosition)LuaScriptMgr.GetUnityObjectSelf(L, 1, "TweenPosition");
		// The two GameObjects are read from indices 2 and 3 in the order SetTweenPosition takes
		// them.
		UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.GameObject));
		UnityEngine.GameObject arg1 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.GameObject));
		obj.SetTweenPosition(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// This is the same identity test as in TextPicWrap: UnityEngine.Object equality, with
		// non-Unity values turned to null by the as cast.
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
