/*
 * Exposes the InlieText UI component to Lua through LuaInterface. It has the same layout as the
 * sprite-text binding but only the onHrefClick field and the SetVerticesDirty, OnPointerClick and
 * comparison entries. Register must run before Lua scripts can use the InlieText name.
 */
using System;
using LuaInterface;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class InlieTextWrap
{
	public static void Register(IntPtr L)
	{
		// "New" is listed so Lua gets a clear error instead of a missing-member failure, and
		// "__eq" backs Lua's == operator.
		LuaMethod[] reg = new LuaMethod[]{
			new LuaMethod("SetVerticesDirty", SetVerticesDirty),
			new LuaMethod("OnPointerClick", OnPointerClick),		
			new LuaMethod("New", _CreateInlieText),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		LuaField[] fields = new LuaField[]{
			new LuaField("onHrefClick", get_onHrefClick, set_onHrefClick),
		};

		// UnityEngine.UI.Text is given as the base type when the library is registered.
		LuaScriptMgr.RegisterLib(L, "InlieText", typeof(InlieText), reg, fields, typeof(UnityEngine.UI.Text));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateInlieText(IntPtr L)
	{
		// Constructing from Lua is always rejected with a Lua error.
		LuaDLL.luaL_error(L, "InlieText class does not have a constructor function");
		return 0;
	}

	static Type classType = typeof(InlieText);

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_onHrefClick(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		InlieText v = (InlieText)o;

		// A null target is reported as an unknown member on a Lua table, or otherwise as an index
		// on nil.
		if (v == null) {
			LuaTypes t = LuaDLL.lua_type(L, 1);
		  
			if (t == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name onHrefClick");
			else  
				LuaDLL.luaL_error(L, "attempt to index onHrefClick on a nil value");
		}

		LuaScriptMgr.PushObject(L, v.onHrefClick);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_onHrefClick(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		InlieText v = (InlieText)o;

		if (v == null) {
			LuaTypes t = LuaDLL.lua_type(L, 1);
		  
			if (t == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name onHrefClick");
			else  
				LuaDLL.luaL_error(L, "attempt to index onHrefClick on a nil value");
		}

		// The handler value is taken from stack slot 3 and converted to InlieText.HrefClickEvent.
		v.onHrefClick = (InlieText.HrefClickEvent)LuaScriptMgr.GetNetObject(L, 3, typeof(InlieText.HrefClickEvent));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetVerticesDirty(IntPtr L)
	{
		InlieText obj = (InlieText)LuaScriptMgr.GetUnityObjectSelf(L, 1, "InlieText");
		((Graphic)obj).SetVerticesDirty();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnPointerClick(IntPtr L)
	{
		InlieText obj = (InlieText)LuaScriptMgr.GetUnityObjectSelf(L, 1, "InlieText");
		// Slot 1 holds the component, checked by name, and slot 2 holds the PointerEventData
		// passed to its click handler.
		PointerEventData arg0 = (PointerEventData)LuaScriptMgr.GetNetObject(L, 2, typeof(PointerEventData));
		obj.OnPointerClick(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		// Values that aren't Unity objects become null here, so Unity's == compares them as equal.
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		bool o = (obj1 == obj2);
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
