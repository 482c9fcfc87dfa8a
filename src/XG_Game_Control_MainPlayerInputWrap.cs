/*
 * Binds the MainPlayerInput class to Lua as a plain .NET object, with object as its base type.
 * Scripts reach the shared instance through the read-only static Instance field and switch enabled
 * through a getter and setter pair. They also call four instance methods, each of which unwraps
 * self from slot 1, forwards the call and returns nothing to Lua. Unlike the component wrappers,
 * this type can be created from Lua through New.
 */
using System;
using LuaInterface;

public class XG_Game_Control_MainPlayerInputWrap
{
	static Type classType = typeof(MELRAVO.Game.Control.MainPlayerInput);

	public static void Register(IntPtr L)
	{
		LuaMethod[] reg = new LuaMethod[]
		{
			new LuaMethod("Init", Init),
			new LuaMethod("ListenKeyboard", ListenKeyboard),
			new LuaMethod("SetCustomJosStickDraggable", SetCustomJosStickDraggable),
			new LuaMethod("Reset", Reset),
			new LuaMethod("New", _CreateXG_Game_Control_MainPlayerInput),
			new LuaMethod("GetClassType", GetClassType),
		};

		LuaField[] field = new LuaField[]
		{
			new LuaField("Instance", get_Instance, null),
	        new LuaField("enabled", get_enabled, set_enabled),
        };

		LuaScriptMgr.RegisterLib(L, "MELRAVO.Game.Control.MainPlayerInput", typeof(MELRAVO.Game.Control.MainPlayerInput), reg, field, typeof(object));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateXG_Game_Control_MainPlayerInput(IntPtr L)
	{
		// lua_gettop gives the argument count. Only a call with zero arguments builds an instance;
		// any argument raises an invalid-arguments error.
		int count = LuaDLL.lua_gettop(L);

		if (count == 0)
		{
			MELRAVO.Game.Control.MainPlayerInput obj = new MELRAVO.Game.Control.MainPlayerInput();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: MELRAVO.Game.Control.MainPlayerInput.New");
		}

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	/// <summary>
	/// Static field: the getter ignores the stack and pushes MainPlayerInput.Instance as it is.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Instance(IntPtr L)
	{
		LuaScriptMgr.PushObject(L, MELRAVO.Game.Control.MainPlayerInput.Instance);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_enabled(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Control.MainPlayerInput obj = (MELRAVO.Game.Control.MainPlayerInput)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name enabled");
			else
				LuaDLL.luaL_error(L, "attempt to index enabled on a nil value");
		}

		LuaScriptMgr.Push(L, obj.enabled);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_enabled(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Control.MainPlayerInput obj = (MELRAVO.Game.Control.MainPlayerInput)o;

		if (obj == null)
		{
			if (LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name enabled");
			else
				LuaDLL.luaL_error(L, "attempt to index enabled on a nil value");
		}

		// GetBoolean reads slot 3, which holds the value side of an assignment such as
		// input.enabled = false.
		obj.enabled = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Init(IntPtr L)
	{
		// Self is unwrapped with GetNetObjectSelf rather than GetUnityObjectSelf, which matches
		// the object base type given at registration.
		MELRAVO.Game.Control.MainPlayerInput obj = (MELRAVO.Game.Control.MainPlayerInput)LuaScriptMgr.GetNetObjectSelf(L, 1, "MELRAVO.Game.Control.MainPlayerInput");
		obj.Init();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ListenKeyboard(IntPtr L)
	{
		MELRAVO.Game.Control.MainPlayerInput obj = (MELRAVO.Game.Control.MainPlayerInput)LuaScriptMgr.GetNetObjectSelf(L, 1, "MELRAVO.Game.Control.MainPlayerInput");
		obj.ListenKeyboard();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetCustomJosStickDraggable(IntPtr L)
	{
		MELRAVO.Game.Control.MainPlayerInput obj = (MELRAVO.Game.Control.MainPlayerInput)LuaScriptMgr.GetNetObjectSelf(L, 1, "MELRAVO.Game.Control.MainPlayerInput");
		// Slot 2 is truncated to int, so a Lua value of 1.8 passes 1.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		obj.SetCustomJosStickDraggable(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Reset(IntPtr L)
	{
		MELRAVO.Game.Control.MainPlayerInput obj = (MELRAVO.Game.Control.MainPlayerInput)LuaScriptMgr.GetNetObjectSelf(L, 1, "MELRAVO.Game.Control.MainPlayerInput");
		obj.Reset();
		return 0;
	}
}
