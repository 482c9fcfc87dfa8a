/*
 * Exposes the UniWebView component to Lua scripts as a library named UniWebView. Register hands
 * LuaScriptMgr two tables: a method table and a field table whose getters and setters read and
 * write the component's properties. Each callback reads its arguments from the Lua stack by
 * position, calls the matching UniWebView member, pushes any result, and returns how many values
 * it pushed. Instance calls expect the view object at stack index 1, as a colon call supplies it.
 * Lookups that find no object report an error through _UnPackError.
 */
using System;
using LuaInterface;

public class UniWebViewWrap {
	/// <summary>
	/// Cached Type of the wrapped component, pushed to Lua by GetClassType so scripts can obtain it
	/// without reflection on each call.
	/// </summary>
	static Type classType = typeof(UniWebView);

	/// <summary>
	/// Must run before any Lua code touches UniWebView, since the library table only exists after
	/// RegisterLib; the string names in both tables are the exact names Lua scripts use.
	/// </summary>
	public static void Register(System.IntPtr L) {
		// "New" is bound to a callback that only raises an error, so Lua cannot construct the
		// component directly; "__eq" installs Lua_Eq as the equality metamethod for wrapped views.
		LuaMethod[] regs = new LuaMethod[]{
			new LuaMethod("SetUserAgent", SetUserAgent),
			new LuaMethod("ResetUserAgent", ResetUserAgent),
			new LuaMethod("Load", Load),
			new LuaMethod("LoadHTMLString", LoadHTMLString),
			new LuaMethod("Reload", Reload),
			new LuaMethod("Stop", Stop),
			new LuaMethod("Show", Show),
			new LuaMethod("Hide", Hide),
			new LuaMethod("EvaluatingJavaScript", EvaluatingJavaScript),
			new LuaMethod("AddJavaScript", AddJavaScript),
			new LuaMethod("CleanCache", CleanCache),
			new LuaMethod("CleanCookie", CleanCookie),
			new LuaMethod("SetBackgroundColor", SetBackgroundColor),
			new LuaMethod("ShowToolBar", ShowToolBar),
			new LuaMethod("HideToolBar", HideToolBar),
			new LuaMethod("SetShowSpinnerWhenLoading", SetShowSpinnerWhenLoading),
			new LuaMethod("SetSpinnerLabelText", SetSpinnerLabelText),
			new LuaMethod("SetUseWideViewPort", SetUseWideViewPort),
			new LuaMethod("CanGoBack", CanGoBack),
			new LuaMethod("CanGoForward", CanGoForward),
			new LuaMethod("GoBack", GoBack),
			new LuaMethod("GoForward", GoForward),
			new LuaMethod("AddPermissionRequestTrustSite", AddPermissionRequestTrustSite),
			new LuaMethod("AddUrlScheme", AddUrlScheme),
			new LuaMethod("RemoveUrlScheme", RemoveUrlScheme),
			new LuaMethod("SetHeaderField", SetHeaderField),
			new LuaMethod("New", _CreateUniWebView),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		// Each entry pairs a Lua-visible name with its getter and setter; currentUrl and userAgent
		// pass null as setter, so they are read-only from Lua.
		LuaField[] fields = new LuaField[]{
			new LuaField("url", get_url, set_url),
			new LuaField("loadOnStart", get_loadOnStart, set_loadOnStart),
			new LuaField("autoShowWhenLoadComplete", get_autoShowWhenLoadComplete, set_autoShowWhenLoadComplete),
			new LuaField("toolBarShow", get_toolBarShow, set_toolBarShow),
			new LuaField("insets", get_insets, set_insets),
			new LuaField("currentUrl", get_currentUrl, null),
			new LuaField("backButtonEnable", get_backButtonEnable, set_backButtonEnable),
			new LuaField("bouncesEnable", get_bouncesEnable, set_bouncesEnable),
			new LuaField("zoomEnable", get_zoomEnable, set_zoomEnable),
			new LuaField("userAgent", get_userAgent, null),
			new LuaField("alpha", get_alpha, set_alpha),
			new LuaField("immersiveMode", get_immersiveMode, set_immersiveMode),
		};

		// MonoBehaviour is passed as the base type, so members registered for that base are
		// expected to stay reachable on UniWebView objects through the library's lookup chain.
		LuaScriptMgr.RegisterLib(L, "UniWebView", typeof(UniWebView), regs, fields, typeof(UnityEngine.MonoBehaviour));
	}

	/// <summary>
	/// Builds the error message for a property access whose target object could not be resolved;
	/// the caller has already found that GetLuaObject returned null.
	/// </summary>
	static void _UnPackError(IntPtr L, int pos, string name) {
		LuaTypes types = LuaDLL.lua_type(L, pos);

		// A table at that position means the object exists on the Lua side but has no such member;
		// anything else is treated as indexing a nil value, for example view.url where view is
		// nil.
		if (types == LuaTypes.LUA_TTABLE) {
			LuaDLL.luaL_error(L, "unknown member name " + name);
		} else {
			LuaDLL.luaL_error(L, "attempt to index " + name + " on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateUniWebView(IntPtr L) {
		LuaDLL.luaL_error(L, "UniWebView class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L) {
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_url(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UniWebView obj = (UniWebView)o;

		if (obj == null) {
			_UnPackError(L, 1, "url");
			return 0;
		}

		LuaScriptMgr.Push(L, obj.url);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_loadOnStart(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UniWebView obj = (UniWebView)o;

		if (obj == null) {
			_UnPackError(L, 1, "loadOnStart");
			return 0;
		}

		LuaScriptMgr.Push(L, obj.loadOnStart);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_autoShowWhenLoadComplete(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UniWebView obj = (UniWebView)o;

		if (obj == null) {
			_UnPackError(L, 1, "autoShowWhenLoadComplete");
			return 0;
		}

		LuaScriptMgr.Push(L, obj.autoShowWhenLoadComplete);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_toolBarShow(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UniWebView obj = (UniWebView)o;

		if (obj == null) {
			_UnPackError(L, 1, "toolBarShow");
			return 0;
		}

		LuaScriptMgr.Push(L, obj.toolBarShow);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_insets(IntPtr L) {
		// Uses PushObject rather than Push because insets is a UniWebViewEdgeInsets value, not a
		// Lua primitive, so it is handed to Lua as a wrapped .NET object.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UniWebView obj = (UniWebView)o;

		if (obj == null) {
			_UnPackError(L, 1, "insets");
			return 0;
		}

		LuaScriptMgr.PushObject(L, obj.insets);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_currentUrl(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UniWebView obj = (UniWebView)o;

		if (obj == null) {
			_UnPackError(L, 1, "currentUrl");
			return 0;
		}

		LuaScriptMgr.Push(L, obj.currentUrl);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_backButtonEnable(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UniWebView obj = (UniWebView)o;

		if (obj == null) {
			_UnPackError(L, 1, "backButtonEnable");
			return 0;
		}

		LuaScriptMgr.Push(L, obj.backButtonEnable);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_bouncesEnable(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UniWebView obj = (UniWebView)o;

		if (obj == null) {
			_UnPackError(L, 1, "bouncesEnable");
			return 0;
		}

		LuaScriptMgr.Push(L, obj.bouncesEnable);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_zoomEnable(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UniWebView obj = (UniWebView)o;

		if (obj == null) {
			_UnPackError(L, 1, "zoomEnable");
			return 0;
		}

		LuaScriptMgr.Push(L, obj.zoomEnable);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_userAgent(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UniWebView obj = (UniWebView)o;

		if (obj == null) {
			_UnPackError(L, 1, "userAgent");
			return 0;
		}

		LuaScriptMgr.Push(L, obj.userAgent);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_alpha(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UniWebView obj = (UniWebView)o;

		if (obj == null) {
			_UnPackError(L, 1, "alpha");
			return 0;
		}

		LuaScriptMgr.Push(L, obj.alpha);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_immersiveMode(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UniWebView obj = (UniWebView)o;

		if (obj == null) {
			_UnPackError(L, 1, "immersiveMode");
			return 0;
		}

		LuaScriptMgr.Push(L, obj.immersiveMode);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_url(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UniWebView obj = (UniWebView)o;

		if (obj == null) {
			_UnPackError(L, 1, "url");
			return 0;
		}

		obj.url = LuaScriptMgr.GetString(L, 3);
		// Returns 0 because an assignment yields no values to Lua.
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_loadOnStart(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UniWebView obj = (UniWebView)o;

		if (obj == null) {
			_UnPackError(L, 1, "loadOnStart");
			return 0;
		}

		obj.loadOnStart = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_autoShowWhenLoadComplete(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UniWebView obj = (UniWebView)o;

		if (obj == null) {
			_UnPackError(L, 1, "autoShowWhenLoadComplete");
			return 0;
		}

		obj.autoShowWhenLoadComplete = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_toolBarShow(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UniWebView obj = (UniWebView)o;

		if (obj == null) {
			_UnPackError(L, 1, "toolBarShow");
			return 0;
		}

		obj.toolBarShow = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_insets(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UniWebView obj = (UniWebView)o;

		if (obj == null) {
			_UnPackError(L, 1, "insets");
			return 0;
		}

		// The Lua value must be a wrapped UniWebViewEdgeInsets object; its fields are not
		// converted from a plain table here.
		obj.insets = (UniWebViewEdgeInsets)LuaScriptMgr.GetNetObject(L, 3, typeof(UniWebViewEdgeInsets));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_backButtonEnable(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UniWebView obj = (UniWebView)o;

		if (obj == null) {
			_UnPackError(L, 1, "backButtonEnable");
			return 0;
		}

		obj.backButtonEnable = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_bouncesEnable(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UniWebView obj = (UniWebView)o;

		if (obj == null) {
			_UnPackError(L, 1, "bouncesEnable");
			return 0;
		}

		obj.bouncesEnable = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_zoomEnable(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UniWebView obj = (UniWebView)o;

		if (obj == null) {
			_UnPackError(L, 1, "zoomEnable");
			return 0;
		}

		obj.zoomEnable = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_alpha(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UniWebView obj = (UniWebView)o;

		if (obj == null) {
			_UnPackError(L, 1, "alpha");
			return 0;
		}

		// Lua numbers arrive as double and are narrowed to float, so 0.3 becomes the nearest float
		// value before it reaches the component.
		obj.alpha = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_immersiveMode(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UniWebView obj = (UniWebView)o;

		if (obj == null) {
			_UnPackError(L, 1, "immersiveMode");
			return 0;
		}

		obj.immersiveMode = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetUserAgent(IntPtr L) {
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		UniWebView.SetUserAgent(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ResetUserAgent(IntPtr L) {
		// Static as well and takes no arguments, so nothing is read from the stack.
		UniWebView.ResetUserAgent();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Load(IntPtr L) {
		int count = LuaDLL.lua_gettop(L);

		if (count == 1) {
			UniWebView obj = (UniWebView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UniWebView");
			obj.Load();
			return 0;
		} else if (count == 2) {
			UniWebView obj = (UniWebView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UniWebView");
			string arg0 = LuaScriptMgr.GetLuaString(L, 2);
			obj.Load(arg0);
			return 0;
		}

		// Any other count, such as zero arguments or an extra trailing value, ends with a Lua
		// error instead of choosing an overload.
		LuaDLL.luaL_error(L, "invalid arguments to method: UniWebView.Load");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LoadHTMLString(IntPtr L) {
		// Both strings are passed on in stack order, index 2 as the first parameter and index 3 as
		// the second, so argument order in the Lua call must match the C# signature.
		UniWebView obj = (UniWebView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UniWebView");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		obj.LoadHTMLString(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Reload(IntPtr L) {
		UniWebView obj = (UniWebView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UniWebView");
		obj.Reload();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Stop(IntPtr L) {
		UniWebView obj = (UniWebView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UniWebView");
		obj.Stop();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Show(IntPtr L) {
		UniWebView obj = (UniWebView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UniWebView");
		bool arg0 = LuaScriptMgr.GetBoolean(L, 2);
		UniWebViewTransitionEdge arg1 = (UniWebViewTransitionEdge)LuaScriptMgr.GetNetObject(L, 3, typeof(UniWebViewTransitionEdge));
		float arg2 = (float)LuaScriptMgr.GetNumber(L, 4);
		System.Action arg3 = null;
		LuaTypes funcType5 = LuaDLL.lua_type(L, 5);

		// A non-function completion value is converted with GetNetObject, which covers an existing
		// System.Action delegate or a nil argument.
		if (funcType5 != LuaTypes.LUA_TFUNCTION)  {
			arg3 = (System.Action)LuaScriptMgr.GetNetObject(L, 5, typeof(System.Action));
		} else {
			// A Lua function is captured and wrapped in a closure, so UniWebView calls back into
			// Lua through func5.Call when the completion fires.
			LuaFunction func5 = LuaScriptMgr.GetLuaFunction(L, 5);
			arg3 = () =>
			{
				func5.Call();
			};
		}

		obj.Show(arg0, arg1, arg2, arg3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Hide(IntPtr L) {
		UniWebView obj = (UniWebView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UniWebView");
		bool arg0 = LuaScriptMgr.GetBoolean(L, 2);
		UniWebViewTransitionEdge arg1 = (UniWebViewTransitionEdge)LuaScriptMgr.GetNetObject(L, 3, typeof(UniWebViewTransitionEdge));
		float arg2 = (float)LuaScriptMgr.GetNumber(L, 4);
		System.Action arg3 = null;
		LuaTypes funcType5 = LuaDLL.lua_type(L, 5);

		if (funcType5 != LuaTypes.LUA_TFUNCTION)  {
			arg3 = (System.Action)LuaScriptMgr.GetNetObject(L, 5, typeof(System.Action));
		} else {
			LuaFunction func5 = LuaScriptMgr.GetLuaFunction(L, 5);
			arg3 = () =>
			{
				func5.Call();
			};
		}

		obj.Hide(arg0, arg1, arg2, arg3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int EvaluatingJavaScript(IntPtr L) {
		UniWebView obj = (UniWebView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UniWebView");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.EvaluatingJavaScript(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AddJavaScript(IntPtr L) {
		UniWebView obj = (UniWebView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UniWebView");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.AddJavaScript(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CleanCache(IntPtr L) {
		UniWebView obj = (UniWebView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UniWebView");
		obj.CleanCache();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CleanCookie(IntPtr L) {
		UniWebView obj = (UniWebView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UniWebView");
		// The single string argument is forwarded to CleanCookie as it stands; this wrapper does
		// not check or rewrite it.
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.CleanCookie(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetBackgroundColor(IntPtr L) {
		UniWebView obj = (UniWebView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UniWebView");
		// GetColor reads the Lua value at index 2 as a UnityEngine.Color before it is passed to
		// the component.
		UnityEngine.Color arg0 = LuaScriptMgr.GetColor(L, 2);
		obj.SetBackgroundColor(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ShowToolBar(IntPtr L) {
		UniWebView obj = (UniWebView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UniWebView");
		bool arg0 = LuaScriptMgr.GetBoolean(L, 2);
		obj.ShowToolBar(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int HideToolBar(IntPtr L) {
		UniWebView obj = (UniWebView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UniWebView");
		bool arg0 = LuaScriptMgr.GetBoolean(L, 2);
		obj.HideToolBar(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetShowSpinnerWhenLoading(IntPtr L) {
		UniWebView obj = (UniWebView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UniWebView");
		bool arg0 = LuaScriptMgr.GetBoolean(L, 2);
		obj.SetShowSpinnerWhenLoading(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetSpinnerLabelText(IntPtr L) {
		UniWebView obj = (UniWebView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UniWebView");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.SetSpinnerLabelText(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetUseWideViewPort(IntPtr L) {
		UniWebView obj = (UniWebView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UniWebView");
		bool arg0 = LuaScriptMgr.GetBoolean(L, 2);
		obj.SetUseWideViewPort(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CanGoBack(IntPtr L) {
		UniWebView obj = (UniWebView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UniWebView");
		bool o = obj.CanGoBack();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CanGoForward(IntPtr L) {
		UniWebView obj = (UniWebView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UniWebView");
		bool o = obj.CanGoForward();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GoBack(IntPtr L) {
		UniWebView obj = (UniWebView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UniWebView");
		obj.GoBack();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GoForward(IntPtr L) {
		UniWebView obj = (UniWebView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UniWebView");
		obj.GoForward();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AddPermissionRequestTrustSite(IntPtr L) {
		UniWebView obj = (UniWebView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UniWebView");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.AddPermissionRequestTrustSite(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AddUrlScheme(IntPtr L) {
		UniWebView obj = (UniWebView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UniWebView");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.AddUrlScheme(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RemoveUrlScheme(IntPtr L) {
		UniWebView obj = (UniWebView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UniWebView");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.RemoveUrlScheme(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetHeaderField(IntPtr L) {
		UniWebView obj = (UniWebView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UniWebView");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		obj.SetHeaderField(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L) {
		// The as cast yields null for values that are not Unity objects, so such an operand
		// compares equal only to another null or destroyed object under Unity's == rules.
		UnityEngine.Object o1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object o2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		bool o = o1 == o2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
