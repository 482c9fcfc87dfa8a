/*
 * Exposes the InlieSpriteText UI component to Lua through the LuaInterface binding layer. Register
 * builds a table of callable methods and a table of field getter/setter pairs, then hands both to
 * LuaScriptMgr together with UnityEngine.UI.Text as the base type. Each callback takes its
 * arguments from the Lua stack, with the component in slot 1. It returns how many values it pushed
 * back, either 0 or 1. Lua code cannot create instances, since New only raises an error.
 */
using System;
using LuaInterface;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class InlieSpriteTextWrap
{
	public static void Register(IntPtr L)
	{
		// Lua-visible method names mapped to the static callbacks below; "__eq" is the metamethod
		// Lua uses for the == operator on these objects.
		LuaMethod[] reg = new LuaMethod[]{
			new LuaMethod("SetVerticesDirty", SetVerticesDirty),
			new LuaMethod("UpdateSpriteInfor", UpdateSpriteInfor),
			new LuaMethod("OnPointerClick", OnPointerClick),
			new LuaMethod("New", _CreateInlieSpriteText),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		// Each field name is tied to a getter and a setter, so reading or assigning it from Lua
		// runs C# code rather than touching a plain table entry.
		LuaField[] fields = new LuaField[]{
			new LuaField("m_AnimSpriteInfor", get_m_AnimSpriteInfor, set_m_AnimSpriteInfor),
			new LuaField("onHrefClick", get_onHrefClick, set_onHrefClick),
		};

		// Passing UnityEngine.UI.Text as the base type ties this library to the parent class
		// binding.
		LuaScriptMgr.RegisterLib(L, "InlieSpriteText", typeof(InlieSpriteText), reg, fields, typeof(UnityEngine.UI.Text));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateInlieSpriteText(IntPtr L)
	{
		// Calling InlieSpriteText.New from Lua always raises a Lua error, so instances have to
		// come from the C# side.
		LuaDLL.luaL_error(L, "InlieSpriteText class does not have a constructor function");
		return 0;
	}

	static Type classType = typeof(InlieSpriteText);

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_AnimSpriteInfor(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		InlieSpriteText v = (InlieSpriteText)o;

		// A null target gets a specific message: a Lua table means the member name isn't known on
		// it, and anything else is reported as indexing a nil value.
		if (v == null) {
			LuaTypes t = LuaDLL.lua_type(L, 1);
		  
			if (t == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name m_AnimSpriteInfor");
			else  
				LuaDLL.luaL_error(L, "attempt to index m_AnimSpriteInfor on a nil value");
		}

		LuaScriptMgr.PushObject(L, v.m_AnimSpriteInfor);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_onHrefClick(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		InlieSpriteText v = (InlieSpriteText)o;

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
	static int set_m_AnimSpriteInfor(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		InlieSpriteText v = (InlieSpriteText)o;

		if (v == null) {
			LuaTypes t = LuaDLL.lua_type(L, 1);
		  
			if (t == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name m_AnimSpriteInfor");
			else  
				LuaDLL.luaL_error(L, "attempt to index m_AnimSpriteInfor on a nil value");
		}

		// The new value is read from stack slot 3 and converted to the list type; the object being
		// assigned to is in slot 1.
		v.m_AnimSpriteInfor = (List<InlineSpriteInfor[]>)LuaScriptMgr.GetNetObject(L, 3, typeof(List<InlineSpriteInfor[]>));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_onHrefClick(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		InlieSpriteText v = (InlieSpriteText)o;

		if (v == null) {
			LuaTypes t = LuaDLL.lua_type(L, 1);
		  
			if (t == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name onHrefClick");
			else  
				LuaDLL.luaL_error(L, "attempt to index onHrefClick on a nil value");
		}

		v.onHrefClick = (InlieSpriteText.HrefClickEvent)LuaScriptMgr.GetNetObject(L, 3, typeof(InlieSpriteText.HrefClickEvent));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetVerticesDirty(IntPtr L)
	{
		// Slot 1 must hold an InlieSpriteText, checked by name. The cast to Graphic on the next
		// line calls the Graphic implementation of SetVerticesDirty.
		InlieSpriteText obj = (InlieSpriteText)LuaScriptMgr.GetUnityObjectSelf(L, 1, "InlieSpriteText");
		((Graphic)obj).SetVerticesDirty();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int UpdateSpriteInfor(IntPtr L)
	{
		InlieSpriteText obj = (InlieSpriteText)LuaScriptMgr.GetUnityObjectSelf(L, 1, "InlieSpriteText");
		obj.UpdateSpriteInfor();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnPointerClick(IntPtr L)
	{
		InlieSpriteText obj = (InlieSpriteText)LuaScriptMgr.GetUnityObjectSelf(L, 1, "InlieSpriteText");
		// The event data comes from slot 2 and is passed on so Lua can simulate or forward a
		// click.
		PointerEventData arg0 = (PointerEventData)LuaScriptMgr.GetNetObject(L, 2, typeof(PointerEventData));
		obj.OnPointerClick(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		// The "as" casts turn any non-Unity value into null. Unity's overloaded == then decides
		// equality, so two non-Unity values compare equal, and a destroyed component compared with
		// nil gives true.
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		bool o = (obj1 == obj2);
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
