/*
 * Exposes BaseItemView to Lua: Register builds a table of named callbacks and property accessors
 * and passes them to LuaScriptMgr.RegisterLib under the Lua name BaseItemView. Each callback
 * follows the Lua C function convention. It reads its arguments from the Lua stack by position,
 * calls the matching BaseItemView member, pushes any result and returns how many values it pushed.
 * Instance methods take the object as self at stack index 1 and their arguments from index 2, so
 * Lua calls them with colon syntax. Property getters read the object at index 1, while setters
 * take the new value from index 3, after the object and the key.
 */
using System;
using LuaInterface;

public class BaseItemViewWrap
{
	public static void Register(IntPtr L)
	{
		// Each entry binds a Lua-visible name to a callback; scripts see only these strings, so
		// changing a string here changes the script API even if the C# method keeps its name.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("AddUI", AddUI),
			new LuaMethod("GetUI", GetUI),
			new LuaMethod("GetButton", GetButton),
			new LuaMethod("GetInput", GetInput),
			new LuaMethod("GetText", GetText),
			new LuaMethod("GetNmText", GetNmText),
			new LuaMethod("SetText", SetText),
			new LuaMethod("SetNMText", SetNMText),
			new LuaMethod("GetObject", GetObject),
			new LuaMethod("GetImage", GetImage),
			new LuaMethod("GetNmImage", GetNmImage),
			new LuaMethod("SetImgSpr", SetImgSpr),
			new LuaMethod("SetNMImgSpr", SetNMImgSpr),
			new LuaMethod("SetActive", SetActive),
			new LuaMethod("New", _CreateBaseItemView),
			new LuaMethod("GetClassType", GetClassType),
		};

		// A null setter makes a property read-only from Lua, as with ViewType.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("ViewType", get_ViewType, null),
			new LuaField("ItemRectTransform", get_ItemRectTransform, set_ItemRectTransform),
			new LuaField("Position", get_Position, set_Position),
		};

		LuaScriptMgr.RegisterLib(L, "BaseItemView", typeof(BaseItemView), regs, fields, typeof(System.Object));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateBaseItemView(IntPtr L)
	{
		// New accepts no arguments: any count other than zero falls through to the error, so
		// BaseItemView.New(x) fails rather than ignoring x.
		int count = LuaDLL.lua_gettop(L);

		if (count == 0)
		{
			BaseItemView obj = new BaseItemView();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		
		// luaL_error raises a Lua error and does not return normally; the return 0 only keeps
		// every C# path returning a value.
		LuaDLL.luaL_error(L, "invalid arguments to method: BaseItemView.New");
		return 0;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		// Pushes the cached type from classType, so Lua can get the wrapped type without an
		// instance.
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ViewType(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		BaseItemView obj = (BaseItemView)o;
		// When no object is found, the Lua type at index 1 picks the message: a plain table means
		// Lua asked for a member the table lacks, and anything else is reported as indexing nil.
		// Either way luaL_error raises, so the push below runs only for a real object.
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name ViewType");
			else
				LuaDLL.luaL_error(L, "attempt to index ViewType on a nil value");
		}

		LuaScriptMgr.Push(L, obj.ViewType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ItemRectTransform(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		BaseItemView obj = (BaseItemView)o;
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name ItemRectTransform");
			else
				LuaDLL.luaL_error(L, "attempt to index ItemRectTransform on a nil value");
		}

		LuaScriptMgr.Push(L, obj.ItemRectTransform);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Position(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		BaseItemView obj = (BaseItemView)o;
		// Same guard as in get_ViewType, with Position in the messages.
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name Position");
			else
				LuaDLL.luaL_error(L, "attempt to index Position on a nil value");
		}

		LuaScriptMgr.Push(L, obj.Position);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_ItemRectTransform(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		BaseItemView obj = (BaseItemView)o;
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name ItemRectTransform");
			else
				LuaDLL.luaL_error(L, "attempt to index ItemRectTransform on a nil value");
		}

		// Index 3 holds the assigned value because a Lua assignment passes the object, the key and
		// then the value; GetUnityObject converts it to a RectTransform.
		obj.ItemRectTransform = (UnityEngine.RectTransform)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.RectTransform));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_Position(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		BaseItemView obj = (BaseItemView)o;
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name Position");
			else
				LuaDLL.luaL_error(L, "attempt to index Position on a nil value");
		}

		// The Lua number is converted to Int32 by truncation toward zero, so obj.Position = 2.7
		// stores 2 and -2.7 stores -2.
		obj.Position = (System.Int32)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AddUI(IntPtr L)
	{
		// GetNetObjectSelf takes self from index 1, so a dot call such as view.AddUI(name, obj)
		// would shift every argument by one position.
		BaseItemView obj = (BaseItemView)LuaScriptMgr.GetNetObjectSelf(L, 1, "BaseItemView");
		System.String arg0 = LuaScriptMgr.GetLuaString(L, 2);
		UnityEngine.Object arg1 = (UnityEngine.Object)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Object));
		obj.AddUI(arg0, arg1);
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetUI(IntPtr L)
	{
		BaseItemView obj = (BaseItemView)LuaScriptMgr.GetNetObjectSelf(L, 1, "BaseItemView");
		System.String arg0 = LuaScriptMgr.GetLuaString(L, 2);
		// Whatever GetUI returns is pushed as the single result.
		UnityEngine.Object o = obj.GetUI(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetButton(IntPtr L)
	{
		BaseItemView obj = (BaseItemView)LuaScriptMgr.GetNetObjectSelf(L, 1, "BaseItemView");
		// The Lua number is truncated to an int index, so GetButton(1.9) asks for index 1; the
		// same conversion applies to every integer argument in the methods below.
		System.Int32 arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		UnityEngine.UI.Button o = obj.GetButton(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetInput(IntPtr L)
	{
		BaseItemView obj = (BaseItemView)LuaScriptMgr.GetNetObjectSelf(L, 1, "BaseItemView");
		System.Int32 arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		UnityEngine.UI.InputField o = obj.GetInput(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetText(IntPtr L)
	{
		BaseItemView obj = (BaseItemView)LuaScriptMgr.GetNetObjectSelf(L, 1, "BaseItemView");
		System.Int32 arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		UnityEngine.UI.Text o = obj.GetText(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetNmText(IntPtr L)
	{
		BaseItemView obj = (BaseItemView)LuaScriptMgr.GetNetObjectSelf(L, 1, "BaseItemView");
		System.Int32 arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		UguiExtensions.NmText o = obj.GetNmText(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetText(IntPtr L)
	{
		BaseItemView obj = (BaseItemView)LuaScriptMgr.GetNetObjectSelf(L, 1, "BaseItemView");
		System.Int32 arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		// The string comes from index 3, after the integer at index 2; SetNMText reads its
		// arguments in the same order.
		System.String arg1 = LuaScriptMgr.GetLuaString(L, 3);
		obj.SetText(arg0, arg1);
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetNMText(IntPtr L)
	{
		BaseItemView obj = (BaseItemView)LuaScriptMgr.GetNetObjectSelf(L, 1, "BaseItemView");
		System.Int32 arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		System.String arg1 = LuaScriptMgr.GetLuaString(L, 3);
		obj.SetNMText(arg0, arg1);
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetObject(IntPtr L)
	{
		BaseItemView obj = (BaseItemView)LuaScriptMgr.GetNetObjectSelf(L, 1, "BaseItemView");
		System.Int32 arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		UnityEngine.GameObject o = obj.GetObject(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetImage(IntPtr L)
	{
		BaseItemView obj = (BaseItemView)LuaScriptMgr.GetNetObjectSelf(L, 1, "BaseItemView");
		System.Int32 arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		UnityEngine.UI.Image o = obj.GetImage(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetNmImage(IntPtr L)
	{
		BaseItemView obj = (BaseItemView)LuaScriptMgr.GetNetObjectSelf(L, 1, "BaseItemView");
		System.Int32 arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		UguiExtensions.NmImage o = obj.GetNmImage(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetImgSpr(IntPtr L)
	{
		BaseItemView obj = (BaseItemView)LuaScriptMgr.GetNetObjectSelf(L, 1, "BaseItemView");
		System.Int32 arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		UnityEngine.Sprite arg1 = (UnityEngine.Sprite)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Sprite));
		obj.SetImgSpr(arg0, arg1);
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetNMImgSpr(IntPtr L)
	{
		BaseItemView obj = (BaseItemView)LuaScriptMgr.GetNetObjectSelf(L, 1, "BaseItemView");
		System.Int32 arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		UnityEngine.Sprite arg1 = (UnityEngine.Sprite)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Sprite));
		obj.SetNMImgSpr(arg0, arg1);
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetActive(IntPtr L)
	{
		BaseItemView obj = (BaseItemView)LuaScriptMgr.GetNetObjectSelf(L, 1, "BaseItemView");
		System.Int32 arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		// GetBoolean reads the flag at index 3 for the element chosen by the truncated number at
		// index 2.
		System.Boolean arg1 = LuaScriptMgr.GetBoolean(L, 3);
		obj.SetActive(arg0, arg1);
		return 0;
	}
    /// <summary>
    /// Set once for the type and returned by GetClassType.
    /// </summary>
    static Type classType = typeof(BaseItemView);
}
