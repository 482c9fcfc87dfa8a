/*
 * Binds UguiExtensions.TextEx for Lua, with Text named as its base type. It offers one property,
 * onUrlClick, through a getter and setter pair, and one forwarded method, OnPointerClick. Each
 * callback works on L's stack and returns how many results it left there.
 */
using System;
using LuaInterface;

/// <summary>
/// Exposes UguiExtensions.TextEx to Lua: its url click event and the click handler.
/// </summary>
public class UguiExtensions_TextExWrap
{
	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("OnPointerClick", OnPointerClick),
			new LuaMethod("New", _CreateUguiExtensions_TextEx),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		LuaField[] fields = new LuaField[]
		{
			new LuaField("onUrlClick", get_onUrlClick, set_onUrlClick),
		};

		LuaScriptMgr.RegisterLib(L, "UguiExtensions.TextEx", typeof(UguiExtensions.TextEx), regs, fields, typeof(UnityEngine.UI.Text));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateUguiExtensions_TextEx(IntPtr L)
	{
		// luaL_error does not return; a component comes from its GameObject, not from New.
		LuaDLL.luaL_error(L, "UguiExtensions.TextEx class does not have a constructor function");
		return 0;
	}

	static Type classType = typeof(UguiExtensions.TextEx);

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_onUrlClick(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UguiExtensions.TextEx obj = (UguiExtensions.TextEx)o;

		// This is the same miss handling as the setter: a table in slot 1 means the member name is
		// unknown, and anything else means indexing nil.
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name onUrlClick");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index onUrlClick on a nil value");
			}
		}

		// The event goes out through PushObject, the general object path, not through a typed Push
		// overload.
		LuaScriptMgr.PushObject(L, obj.onUrlClick);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_onUrlClick(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UguiExtensions.TextEx obj = (UguiExtensions.TextEx)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name onUrlClick");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index onUrlClick on a nil value");
			}
		}

		// Slot 3 is the assigned value, and it must convert to UrlClickEvent. Unlike
		// UpMoveCancelEvent's callbacks, a plain Lua function is not wrapped here.
		obj.onUrlClick = (UguiExtensions.TextEx.UrlClickEvent)LuaScriptMgr.GetNetObject(L, 3, typeof(UguiExtensions.TextEx.UrlClickEvent));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnPointerClick(IntPtr L)
	{
		UguiExtensions.TextEx obj = (UguiExtensions.TextEx)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UguiExtensions.TextEx");
		// Slot 2 carries the PointerEventData, so Lua calls text:OnPointerClick(eventData).
		UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)LuaScriptMgr.GetNetObject(L, 2, typeof(UnityEngine.EventSystems.PointerEventData));
		obj.OnPointerClick(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// Unity's == decides equality, so a destroyed TextEx compares equal to nil.
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
