/*
 * Binds UguiExtensions.AbstractListView for Lua. Register hands a method table and a field table
 * to LuaScriptMgr.RegisterLib, with UIBehaviour named as the base type. Each static callback below
 * gets the Lua state L, reads its arguments from L's stack, forwards them to the component and
 * returns how many values it pushed back.
 */
using System;
using LuaInterface;

/// <summary>
/// Exposes UguiExtensions.AbstractListView to Lua: the two refreshes and the movement type, which
/// ListView inherits.
/// </summary>
public class UguiExtensions_AbstractListViewWrap
{
	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("RefreshAllItem", RefreshAllItem),
			new LuaMethod("RefreshCurrentItem", RefreshCurrentItem),
			new LuaMethod("New", _CreateUguiExtensions_AbstractListView),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		LuaField[] fields = new LuaField[]
		{
			new LuaField("movementType", get_movementType, set_movementType),
		};

		LuaScriptMgr.RegisterLib(L, "UguiExtensions.AbstractListView", typeof(UguiExtensions.AbstractListView), regs, fields, typeof(UnityEngine.EventSystems.UIBehaviour));
	}

	/// <summary>
	/// MonoPInvokeCallback lets native Lua code call this static method in ahead-of-time compiled
	/// builds; every callback here carries it.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateUguiExtensions_AbstractListView(IntPtr L)
	{
		// luaL_error does not return; a component comes from its GameObject, not from New.
		LuaDLL.luaL_error(L, "UguiExtensions.AbstractListView class does not have a constructor function");
		return 0;
	}

	static Type classType = typeof(UguiExtensions.AbstractListView);

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_movementType(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UguiExtensions.AbstractListView obj = (UguiExtensions.AbstractListView)o;

		// Null means slot 1 held no AbstractListView. A table gets the unknown-member message and
		// anything else gets the nil-index one. The error ends the call, so the read below runs
		// only with an object.
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name movementType");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index movementType on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.movementType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_movementType(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UguiExtensions.AbstractListView obj = (UguiExtensions.AbstractListView)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name movementType");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index movementType on a nil value");
			}
		}

		// In Lua's __newindex the stack holds object, key and value, so the new value is in slot 3
		// and must convert to the MovementType enum.
		obj.movementType = (UguiExtensions.AbstractListView.MovementType)LuaScriptMgr.GetNetObject(L, 3, typeof(UguiExtensions.AbstractListView.MovementType));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RefreshAllItem(IntPtr L)
	{
		// Slot 1 is self, as Lua's list:RefreshAllItem() passes it. Nothing is pushed back, so the
		// callback returns 0.
		UguiExtensions.AbstractListView obj = (UguiExtensions.AbstractListView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UguiExtensions.AbstractListView");
		obj.RefreshAllItem();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RefreshCurrentItem(IntPtr L)
	{
		UguiExtensions.AbstractListView obj = (UguiExtensions.AbstractListView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UguiExtensions.AbstractListView");
		obj.RefreshCurrentItem();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// Unity's == treats a destroyed object as null. Values that aren't Unity objects also
		// become null through as, so two such values compare equal.
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
