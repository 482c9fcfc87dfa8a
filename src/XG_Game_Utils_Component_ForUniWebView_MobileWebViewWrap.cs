/*
 * Exposes a web view UI component to Lua: Register gives LuaScriptMgr the callbacks below under
 * the component's full type name, with UIBehaviour passed as the base type. Each Add method
 * accepts either a Lua function or a ready delegate. A function is wrapped in a typed delegate
 * that calls back into Lua, and that delegate is recorded in LuaEventListeners, keyed by the
 * component and the function. The matching Remove method gets the recorded delegate back by the
 * same pair, so the component is handed the same instance it was given. New raises a Lua error
 * instead of constructing anything.
 */
using System;
using LuaInterface;
using UnityEngine;
using UnityEngine.EventSystems;

public class XG_Game_Utils_Component_ForUniWebView_MobileWebViewWrap
{
	public static void Register(IntPtr L)
	{
		// Lua-side names are on the left. The "__eq" entry carries the name Lua uses for its
		// equality metamethod.
		LuaMethod[] array = new LuaMethod[]
		{
			new LuaMethod("AddLoadCompleteListener", AddLoadCompleteListener),
			new LuaMethod("RemoveLoadCompleteListener", RemoveLoadCompleteListener),
			new LuaMethod("AddWebViewShouldCloseListener", AddWebViewShouldCloseListener),
			new LuaMethod("RemoveWebViewShouldCloseListener", RemoveWebViewShouldCloseListener),
			new LuaMethod("AddReceivedKeyCodeListener", AddReceivedKeyCodeListener),
			new LuaMethod("RemoveReceivedKeyCodeListener", RemoveReceivedKeyCodeListener),
			new LuaMethod("AddOnLoadBeginListener", AddOnLoadBeginListener),
			new LuaMethod("RemoveOnLoadBeginListener", RemoveOnLoadBeginListener),
			new LuaMethod("New", _CreateXG_Game_Utils_Component_ForUniWebView_MobileWebView),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq)
		};
		// webView gets a getter and a null setter, so Lua can read it but is given no way to
		// assign it.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("webView", get_webView, null)
		};
		// Registers under the full type name that Lua scripts use to reach the component.
		LuaScriptMgr.RegisterLib(L, "MELRAVO.Game.Utils.Component.ForUniWebView.MobileWebView", typeof(MELRAVO.Game.Utils.Component.ForUniWebView.MobileWebView), array, fields, typeof(UIBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateXG_Game_Utils_Component_ForUniWebView_MobileWebView(IntPtr L)
	{
		// There is no constructing path: New raises a Lua error for any arguments.
		LuaDLL.luaL_error(L, "MELRAVO.Game.Utils.Component.ForUniWebView.MobileWebView class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetClassType(IntPtr L)
	{
		// Pushes the cached Type object as the single return value.
		LuaScriptMgr.Push(L, XG_Game_Utils_Component_ForUniWebView_MobileWebViewWrap.classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_webView(IntPtr L)
	{
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Utils.Component.ForUniWebView.MobileWebView mobileWebView = (MELRAVO.Game.Utils.Component.ForUniWebView.MobileWebView)luaObject;
		// GetLuaObject found no C# object at index 1. A Lua table here means the script indexed a
		// member this binding lacks; anything else is reported as indexing nil.
		if (mobileWebView == null)
		{
			LuaTypes luaTypes = LuaDLL.lua_type(L, 1);
			if (luaTypes == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name webView");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index webView on a nil value");
			}
		}
		LuaScriptMgr.Push(L, mobileWebView.webView);
		return 1;
	}

	private static Type classType = typeof(MELRAVO.Game.Utils.Component.ForUniWebView.MobileWebView);

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AddLoadCompleteListener(IntPtr L)
	{
		// Argument 1 is the component, as passed by a colon call from Lua, and GetUnityObjectSelf
		// resolves it using the quoted type name.
		MELRAVO.Game.Utils.Component.ForUniWebView.MobileWebView mobileWebView = (MELRAVO.Game.Utils.Component.ForUniWebView.MobileWebView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "MELRAVO.Game.Utils.Component.ForUniWebView.MobileWebView");
		UniWebView.LoadCompleteDelegate listener = null;
		LuaTypes luaTypes = LuaDLL.lua_type(L, 2);
		// Argument 2 is either a Lua function or an object that GetNetObject converts to the
		// delegate type. Only the function case needs a wrapper and a record.
		if (luaTypes != LuaTypes.LUA_TFUNCTION)
		{
			listener = (UniWebView.LoadCompleteDelegate)LuaScriptMgr.GetNetObject(L, 2, typeof(UniWebView.LoadCompleteDelegate));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 2);
			// The wrapper runs later, on the state L captured now. It pushes the web view, the
			// bool and the string in that order, so the Lua function sees three arguments, and
			// EndPCall restores the stack top that BeginPCall saved.
			listener = delegate(UniWebView param0, bool param1, string param2)
			{
				int nOldTop = func.BeginPCall();
				LuaScriptMgr.Push(L, param0);
				LuaScriptMgr.Push(L, param1);
				LuaScriptMgr.Push(L, param2);
				func.PCall(nOldTop, 3);
				func.EndPCall(nOldTop);
			};
			// Recorded under this component and this function because a wrapper built anew at
			// removal would be a different delegate and would not equal this one.
			LuaEventListeners.Add(mobileWebView, func, listener);
		}
		// A delegate passed in directly is not recorded, so removing it takes that same delegate
		// object.
		mobileWebView.AddLoadCompleteListener(listener);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RemoveLoadCompleteListener(IntPtr L)
	{
		MELRAVO.Game.Utils.Component.ForUniWebView.MobileWebView mobileWebView = (MELRAVO.Game.Utils.Component.ForUniWebView.MobileWebView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "MELRAVO.Game.Utils.Component.ForUniWebView.MobileWebView");
		// A Lua function removes the delegate that adding it to this web view made; a delegate
		// object passed in directly is removed as given.
		UniWebView.LoadCompleteDelegate listener = null;
		LuaTypes luaTypes = LuaDLL.lua_type(L, 2);
		if (luaTypes != LuaTypes.LUA_TFUNCTION)
		{
			listener = (UniWebView.LoadCompleteDelegate)LuaScriptMgr.GetNetObject(L, 2, typeof(UniWebView.LoadCompleteDelegate));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 2);
			listener = LuaEventListeners.Take<UniWebView.LoadCompleteDelegate>(mobileWebView, func);
		}
		mobileWebView.RemoveLoadCompleteListener(listener);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AddWebViewShouldCloseListener(IntPtr L)
	{
		MELRAVO.Game.Utils.Component.ForUniWebView.MobileWebView mobileWebView = (MELRAVO.Game.Utils.Component.ForUniWebView.MobileWebView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "MELRAVO.Game.Utils.Component.ForUniWebView.MobileWebView");
		UniWebView.WebViewShouldCloseDelegate listener = null;
		LuaTypes luaTypes = LuaDLL.lua_type(L, 2);
		if (luaTypes != LuaTypes.LUA_TFUNCTION)
		{
			listener = (UniWebView.WebViewShouldCloseDelegate)LuaScriptMgr.GetNetObject(L, 2, typeof(UniWebView.WebViewShouldCloseDelegate));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 2);
			// This wrapper also returns a value. PopValues collects the Lua results while they are
			// still above nOldTop, before EndPCall drops them, and the first result cast to bool
			// is what the web view receives.
			listener = delegate(UniWebView param0)
			{
				int nOldTop = func.BeginPCall();
				LuaScriptMgr.Push(L, param0);
				func.PCall(nOldTop, 1);
				object[] array = func.PopValues(nOldTop);
				func.EndPCall(nOldTop);
				return (bool)array[0];
			};
			// Same record as for load-complete listeners, so RemoveWebViewShouldCloseListener can
			// find this delegate.
			LuaEventListeners.Add(mobileWebView, func, listener);
		}
		mobileWebView.AddWebViewShouldCloseListener(listener);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RemoveWebViewShouldCloseListener(IntPtr L)
	{
		MELRAVO.Game.Utils.Component.ForUniWebView.MobileWebView mobileWebView = (MELRAVO.Game.Utils.Component.ForUniWebView.MobileWebView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "MELRAVO.Game.Utils.Component.ForUniWebView.MobileWebView");
		UniWebView.WebViewShouldCloseDelegate listener = null;
		LuaTypes luaTypes = LuaDLL.lua_type(L, 2);
		if (luaTypes != LuaTypes.LUA_TFUNCTION)
		{
			listener = (UniWebView.WebViewShouldCloseDelegate)LuaScriptMgr.GetNetObject(L, 2, typeof(UniWebView.WebViewShouldCloseDelegate));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 2);
			// Looked up by the same component-and-function pair that AddWebViewShouldCloseListener
			// recorded.
			listener = LuaEventListeners.Take<UniWebView.WebViewShouldCloseDelegate>(mobileWebView, func);
		}
		mobileWebView.RemoveWebViewShouldCloseListener(listener);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AddReceivedKeyCodeListener(IntPtr L)
	{
		MELRAVO.Game.Utils.Component.ForUniWebView.MobileWebView mobileWebView = (MELRAVO.Game.Utils.Component.ForUniWebView.MobileWebView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "MELRAVO.Game.Utils.Component.ForUniWebView.MobileWebView");
		UniWebView.ReceivedKeyCodeDelegate listener = null;
		LuaTypes luaTypes = LuaDLL.lua_type(L, 2);
		if (luaTypes != LuaTypes.LUA_TFUNCTION)
		{
			listener = (UniWebView.ReceivedKeyCodeDelegate)LuaScriptMgr.GetNetObject(L, 2, typeof(UniWebView.ReceivedKeyCodeDelegate));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 2);
			// Two arguments reach the Lua function: the web view, then the int.
			listener = delegate(UniWebView param0, int param1)
			{
				int nOldTop = func.BeginPCall();
				LuaScriptMgr.Push(L, param0);
				LuaScriptMgr.Push(L, param1);
				func.PCall(nOldTop, 2);
				func.EndPCall(nOldTop);
			};
			LuaEventListeners.Add(mobileWebView, func, listener);
		}
		mobileWebView.AddReceivedKeyCodeListener(listener);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RemoveReceivedKeyCodeListener(IntPtr L)
	{
		MELRAVO.Game.Utils.Component.ForUniWebView.MobileWebView mobileWebView = (MELRAVO.Game.Utils.Component.ForUniWebView.MobileWebView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "MELRAVO.Game.Utils.Component.ForUniWebView.MobileWebView");
		UniWebView.ReceivedKeyCodeDelegate listener = null;
		LuaTypes luaTypes = LuaDLL.lua_type(L, 2);
		if (luaTypes != LuaTypes.LUA_TFUNCTION)
		{
			listener = (UniWebView.ReceivedKeyCodeDelegate)LuaScriptMgr.GetNetObject(L, 2, typeof(UniWebView.ReceivedKeyCodeDelegate));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 2);
			listener = LuaEventListeners.Take<UniWebView.ReceivedKeyCodeDelegate>(mobileWebView, func);
		}
		mobileWebView.RemoveReceivedKeyCodeListener(listener);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AddOnLoadBeginListener(IntPtr L)
	{
		MELRAVO.Game.Utils.Component.ForUniWebView.MobileWebView mobileWebView = (MELRAVO.Game.Utils.Component.ForUniWebView.MobileWebView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "MELRAVO.Game.Utils.Component.ForUniWebView.MobileWebView");
		UniWebView.LoadBeginDelegate listener = null;
		LuaTypes luaTypes = LuaDLL.lua_type(L, 2);
		if (luaTypes != LuaTypes.LUA_TFUNCTION)
		{
			listener = (UniWebView.LoadBeginDelegate)LuaScriptMgr.GetNetObject(L, 2, typeof(UniWebView.LoadBeginDelegate));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 2);
			// The Lua function receives the web view and then the string.
			listener = delegate(UniWebView param0, string param1)
			{
				int nOldTop = func.BeginPCall();
				LuaScriptMgr.Push(L, param0);
				LuaScriptMgr.Push(L, param1);
				func.PCall(nOldTop, 2);
				func.EndPCall(nOldTop);
			};
			LuaEventListeners.Add(mobileWebView, func, listener);
		}
		mobileWebView.AddOnLoadBeginListener(listener);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RemoveOnLoadBeginListener(IntPtr L)
	{
		MELRAVO.Game.Utils.Component.ForUniWebView.MobileWebView mobileWebView = (MELRAVO.Game.Utils.Component.ForUniWebView.MobileWebView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "MELRAVO.Game.Utils.Component.ForUniWebView.MobileWebView");
		UniWebView.LoadBeginDelegate listener = null;
		LuaTypes luaTypes = LuaDLL.lua_type(L, 2);
		if (luaTypes != LuaTypes.LUA_TFUNCTION)
		{
			listener = (UniWebView.LoadBeginDelegate)LuaScriptMgr.GetNetObject(L, 2, typeof(UniWebView.LoadBeginDelegate));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 2);
			listener = LuaEventListeners.Take<UniWebView.LoadBeginDelegate>(mobileWebView, func);
		}
		mobileWebView.RemoveOnLoadBeginListener(listener);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Lua_Eq(IntPtr L)
	{
		UnityEngine.Object y = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object x = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// Both values pass through "as UnityEngine.Object", so anything that is not a Unity object
		// becomes null. Unity's == then decides: a destroyed object equals null, and two non-Unity
		// values compare equal.
		bool b = x == y;
		LuaScriptMgr.Push(L, b);
		return 1;
	}
}
