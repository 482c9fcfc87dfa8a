/*
 * Exposes a Tween wrapper class to Lua scripts. Register builds a table of named callbacks and
 * hands it to LuaScriptMgr, so scripts can create the wrapper with New and call its playback,
 * query and configuration methods. Every callback follows the Lua C-function convention: it reads
 * arguments from the Lua stack and calls the wrapped object. It returns the number of values it
 * pushed back.
 */
using System;
using LuaInterface;

public class Zero_ZeroEngine_Lua_TweenLuaWrap
{
	public static void Register(System.IntPtr L)
	{
		// Pairs each name visible to Lua with the static callback below it. The name New maps to
		// the constructor wrapper rather than to a method of the same name.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("Play", Play), 
			new LuaMethod("Restart", Restart), 
			new LuaMethod("PlayForward", PlayForward), 
			new LuaMethod("PlayBackwards", PlayBackwards), 
			new LuaMethod("Pause", Pause), 
			new LuaMethod("IsActive", IsActive), 
			new LuaMethod("IsPlaying", IsPlaying), 
			new LuaMethod("IsComplete", IsComplete), 
			new LuaMethod("Kill", Kill), 
			new LuaMethod("OnComplete", OnComplete), 
			new LuaMethod("SetEase", SetEase), 
			new LuaMethod("New", _CreateZero_ZeroEngine_Lua_TweenLua), 
			new LuaMethod("GetClassType", GetClassType),
		};
		// Empty, so Lua can reach no fields or properties of the wrapped type, only the methods
		// listed in regs.
		LuaField[] fields = new LuaField[]
		{
		};
		// Registers the table under the dotted class name, with object as the base type.
		LuaScriptMgr.RegisterLib(L, "Zero.ZeroEngine.Lua.TweenLua", typeof(global::Zero.ZeroEngine.Lua.TweenLua), regs, fields, typeof(object));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateZero_ZeroEngine_Lua_TweenLua(IntPtr L)
	{
		// New needs exactly one argument, the Tween to wrap. For example, TweenLua.New(t) gives
		// count 1, while New() or New(t, x) goes to the error branch.
		int count = LuaDLL.lua_gettop(L);

		if (count == 1)
		{
			DG.Tweening.Tween arg0 = (DG.Tweening.Tween)LuaScriptMgr.GetNetObject(L, 1, typeof(DG.Tweening.Tween));
			global::Zero.ZeroEngine.Lua.TweenLua obj = new global::Zero.ZeroEngine.Lua.TweenLua(arg0);
			// Pushes the new wrapper and returns 1, the count of results left for Lua.
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else
		{
			// Raises a Lua error that names the constructor instead of building an object.
			LuaDLL.luaL_error(L, "invalid arguments to method: Zero.ZeroEngine.Lua.TweenLua.New");
			return 0;
		}
	}

	/// <summary>
	/// Get the lua type of this class
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		// Reads the static classType field declared at the end of the class.
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Play(IntPtr L)
	{
		// Slot 1 holds the receiver, as in obj:Play(), and is fetched checked against the
		// registered name. Returning 0 tells Lua that no values were pushed.
		global::Zero.ZeroEngine.Lua.TweenLua obj = (global::Zero.ZeroEngine.Lua.TweenLua)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.ZeroEngine.Lua.TweenLua");
		obj.Play();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Restart(IntPtr L)
	{
		global::Zero.ZeroEngine.Lua.TweenLua obj = (global::Zero.ZeroEngine.Lua.TweenLua)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.ZeroEngine.Lua.TweenLua");
		obj.Restart();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PlayForward(IntPtr L)
	{
		global::Zero.ZeroEngine.Lua.TweenLua obj = (global::Zero.ZeroEngine.Lua.TweenLua)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.ZeroEngine.Lua.TweenLua");
		obj.PlayForward();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PlayBackwards(IntPtr L)
	{
		global::Zero.ZeroEngine.Lua.TweenLua obj = (global::Zero.ZeroEngine.Lua.TweenLua)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.ZeroEngine.Lua.TweenLua");
		obj.PlayBackwards();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Pause(IntPtr L)
	{
		global::Zero.ZeroEngine.Lua.TweenLua obj = (global::Zero.ZeroEngine.Lua.TweenLua)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.ZeroEngine.Lua.TweenLua");
		obj.Pause();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsActive(IntPtr L)
	{
		global::Zero.ZeroEngine.Lua.TweenLua obj = (global::Zero.ZeroEngine.Lua.TweenLua)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.ZeroEngine.Lua.TweenLua");
		bool o = obj.IsActive();
		// Returns 1 because exactly one boolean result is left on the stack.
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsPlaying(IntPtr L)
	{
		global::Zero.ZeroEngine.Lua.TweenLua obj = (global::Zero.ZeroEngine.Lua.TweenLua)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.ZeroEngine.Lua.TweenLua");
		bool o = obj.IsPlaying();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsComplete(IntPtr L)
	{
		global::Zero.ZeroEngine.Lua.TweenLua obj = (global::Zero.ZeroEngine.Lua.TweenLua)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.ZeroEngine.Lua.TweenLua");
		bool o = obj.IsComplete();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Kill(IntPtr L)
	{
		global::Zero.ZeroEngine.Lua.TweenLua obj = (global::Zero.ZeroEngine.Lua.TweenLua)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.ZeroEngine.Lua.TweenLua");
		// The flag passed to Kill comes from stack slot 2.
		bool arg0 = LuaScriptMgr.GetBoolean(L, 2);
		obj.Kill(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnComplete(IntPtr L)
	{
		global::Zero.ZeroEngine.Lua.TweenLua obj = (global::Zero.ZeroEngine.Lua.TweenLua)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.ZeroEngine.Lua.TweenLua");
		DG.Tweening.TweenCallback arg0 = null;
		LuaTypes funcType = LuaDLL.lua_type(L, 2);

		// Slot 2 may hold either a Lua function or an already-converted TweenCallback object.
		if (funcType != LuaTypes.LUA_TFUNCTION)
		{
			 arg0 = (DG.Tweening.TweenCallback)LuaScriptMgr.GetNetObject(L, 2, typeof(DG.Tweening.TweenCallback));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 2);
			// Wraps the Lua function in a delegate, so calling the callback calls func with no
			// arguments.
			arg0 = () =>
			{
				func.Call();
			};
		}

		obj.OnComplete(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetEase(IntPtr L)
	{
		global::Zero.ZeroEngine.Lua.TweenLua obj = (global::Zero.ZeroEngine.Lua.TweenLua)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.ZeroEngine.Lua.TweenLua");
		// The ease value comes from slot 2 as a .NET object cast to Ease, not as a Lua number.
		DG.Tweening.Ease arg0 = (DG.Tweening.Ease)LuaScriptMgr.GetNetObject(L, 2, typeof(DG.Tweening.Ease));
		obj.SetEase(arg0);
		return 0;
	}

	/// <summary>
	/// Cached Type that GetClassType returns.
	/// </summary>
	static Type classType = typeof(global::Zero.ZeroEngine.Lua.TweenLua);
}
