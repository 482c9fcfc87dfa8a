/*
 * Registers CanvasDepthVO as a Lua class with the fields order and isUI, each behind a getter and
 * a setter callback, plus GetClassType and an equality test; New always raises a Lua error. Every
 * accessor first takes the component from stack slot 1 and raises a Lua error when there is none,
 * so a field is only read or written on a real component.
 */
using System;
using LuaInterface;

/// <summary>
/// Exposes CanvasDepthVO to Lua: the order and the kind of one object whose depth is set.
/// </summary>
public class CanvasDepthVOWrap
{
	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("New", _CreateCanvasDepthVO),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		LuaField[] fields = new LuaField[]
		{
			new LuaField("order", get_order, set_order),
			new LuaField("isUI", get_isUI, set_isUI),
		};

		// Passing MonoBehaviour as the base lets Lua reach the members registered for that type
		// through CanvasDepthVO too.
		LuaScriptMgr.RegisterLib(L, "CanvasDepthVO", typeof(CanvasDepthVO), regs, fields, typeof(UnityEngine.MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateCanvasDepthVO(IntPtr L)
	{
		// luaL_error does not return; a component comes from its GameObject, not from New.
		LuaDLL.luaL_error(L, "CanvasDepthVO class does not have a constructor function");
		return 0;
	}

	static Type classType = typeof(CanvasDepthVO);

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_order(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CanvasDepthVO obj = (CanvasDepthVO)o;

		// A table in slot 1 with no object behind it is the class table itself, indexed as
		// CanvasDepthVO.order, so it gets the member-name error; nil or any other value gets the
		// index-on-nil error.
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name order");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index order on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.order);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_isUI(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CanvasDepthVO obj = (CanvasDepthVO)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name isUI");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index isUI on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.isUI);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_order(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CanvasDepthVO obj = (CanvasDepthVO)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name order");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index order on a nil value");
			}
		}

		// The cast truncates the Lua number toward zero, so 3.8 stores 3 and -3.8 stores -3.
		obj.order = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_isUI(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CanvasDepthVO obj = (CanvasDepthVO)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name isUI");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index isUI on a nil value");
			}
		}

		obj.isUI = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// Both sides are read with as, so two values that are not UnityEngine.Object are both null
		// and compare equal.
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
