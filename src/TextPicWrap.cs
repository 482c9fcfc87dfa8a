/*
 * Exposes TextPic to Lua as the library "TextPic". Register lists the callable methods and the
 * properties, and the Lua runtime invokes each static function below with the state L. Each reads
 * the target object at stack index 1 and, for setters, the value at index 3. Getters and setters
 * share one guard: a missing object raises a Lua error naming the member. Setting onLinkClick from
 * Lua stores a C# wrapper that later calls back into Lua when a link is clicked.
 */
using System;
using LuaInterface;

/// <summary>
/// Lua binding for TextPic: its text (links and quad images are parsed on set), the measured preferred
/// size, the link click callback and the click handler. The members of Text come through its base.
/// </summary>
public class TextPicWrap
{
	public static void Register(IntPtr L)
	{
		// Names Lua calls as methods on a TextPic; New maps to a function that only raises an
		// error.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("OnPointerClick", OnPointerClick),
			new LuaMethod("New", _CreateTextPic),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		// Each field pairs a getter with a setter; the preferred sizes get no setter, so Lua can
		// only read them.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("text", get_text, set_text),
			new LuaField("preferredWidth", get_preferredWidth, null),
			new LuaField("preferredHeight", get_preferredHeight, null),
			new LuaField("onLinkClick", get_onLinkClick, set_onLinkClick),
		};

		// Members registered for Text are reached through this class too.
		LuaScriptMgr.RegisterLib(L, "TextPic", typeof(TextPic), regs, fields, typeof(UnityEngine.UI.Text));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateTextPic(IntPtr L)
	{
		// Components are added to a GameObject, not constructed; luaL_error does not return.
		LuaDLL.luaL_error(L, "TextPic class does not have a constructor function");
		// Never reached; the return only satisfies the signature.
		return 0;
	}

	/// <summary>
	/// Pushed by GetClassType, giving Lua the System.Type of TextPic.
	/// </summary>
	static Type classType = typeof(TextPic);

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_text(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		TextPic obj = (TextPic)o;

		// A nil object means the Lua value was either a table without this member or not an object
		// at all; luaL_error does not return, so the read below runs only for a real TextPic.
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name text");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index text on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.text);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_preferredWidth(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		TextPic obj = (TextPic)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name preferredWidth");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index preferredWidth on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.preferredWidth);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_preferredHeight(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		TextPic obj = (TextPic)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name preferredHeight");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index preferredHeight on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.preferredHeight);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_onLinkClick(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		TextPic obj = (TextPic)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name onLinkClick");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index onLinkClick on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.onLinkClick);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_text(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		TextPic obj = (TextPic)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name text");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index text on a nil value");
			}
		}

		// Lua passes the object, the key and the value, so the new text sits at index 3.
		obj.text = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_onLinkClick(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		TextPic obj = (TextPic)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name onLinkClick");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index onLinkClick on a nil value");
			}
		}

		// Checked first because a Lua function cannot be cast to a delegate and needs the wrapper
		// below.
		LuaTypes funcType = LuaDLL.lua_type(L, 3);

		// Any value but a Lua function must already be a UnityEngine.Events.UnityAction<string>.
		// A Lua function is wrapped in one that calls it, in the state that set it, when fired.
		if (funcType != LuaTypes.LUA_TFUNCTION)
		{
			obj.onLinkClick = (UnityEngine.Events.UnityAction<string>)LuaScriptMgr.GetNetObject(L, 3, typeof(UnityEngine.Events.UnityAction<string>));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.ToLuaFunction(L, 3);
			obj.onLinkClick = (string param0) =>
			{
				// The link text is pushed between BeginPCall and PCall as the single argument the
				// Lua function receives.
				int top = func.BeginPCall();
				LuaScriptMgr.Push(L, param0);
				func.PCall(top, 1);
				func.EndPCall(top);
			};
		}

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnPointerClick(IntPtr L)
	{
		// Index 1 is the component itself and index 2 the event data, which is forwarded unchanged
		// to TextPic.OnPointerClick.
		TextPic obj = (TextPic)LuaScriptMgr.GetUnityObjectSelf(L, 1, "TextPic");
		UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)LuaScriptMgr.GetNetObject(L, 2, typeof(UnityEngine.EventSystems.PointerEventData));
		obj.OnPointerClick(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// Uses UnityEngine.Object's ==, so two Lua references to one component are equal; a value
		// that is not a UnityEngine.Object becomes null through the as cast.
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
