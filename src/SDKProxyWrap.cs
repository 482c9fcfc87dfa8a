/*
 * Exposes the SDKProxy class to Lua scripts. Register installs a library named SDKProxy whose
 * entries are static callbacks. Each callback reads its arguments off the Lua stack, forwards them
 * to the matching SDKProxy member and pushes any result back. Instance methods expect the receiver
 * in stack slot 1, as a Lua colon call supplies it, so real arguments begin at slot 2. Three
 * fields are reachable through getter callbacks, and only editorMode also has a setter. Register
 * has to run on a Lua state before scripts there can reach SDKProxy through this library.
 */
using System;
using LuaInterface;

/// <summary>
/// Holds no per-instance state; its members are static and are reached either through Register or
/// by the Lua runtime invoking the callbacks registered there.
/// </summary>
public class SDKProxyWrap
{
	/// <summary>
	/// Builds the method and field tables and hands them to LuaScriptMgr in one call, so every
	/// callback below is only reachable from Lua once this has run on the given state L.
	/// </summary>
	public static void Register(IntPtr L)
	{
		// Each LuaMethod pairs the name Lua scripts use with the static callback that serves it;
		// the string, not the C# method name, is what scripts must call, which is why "New" maps
		// to _CreateSDKProxy.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("isSDKEnabled", isSDKEnabled),
			new LuaMethod("SetSDKEnabled", SetSDKEnabled),
			new LuaMethod("getPlatformId", getPlatformId),
			new LuaMethod("getPlatformTag", getPlatformTag),
			new LuaMethod("getRawFNPid", getRawFNPid),
			new LuaMethod("getRawFNPTag", getRawFNPTag),
			new LuaMethod("getSyChannel", getSyChannel),
			new LuaMethod("getFNGid", getFNGid),
			new LuaMethod("setDefaultCallbackGameObj", setDefaultCallbackGameObj),
			new LuaMethod("toast", toast),
			new LuaMethod("showConfirm", showConfirm),
			new LuaMethod("callback_showConfirm", callback_showConfirm),
			new LuaMethod("getPackageName", getPackageName),
			new LuaMethod("getVersionCode", getVersionCode),
			new LuaMethod("getVersionName", getVersionName),
			new LuaMethod("getNetworkStatus", getNetworkStatus),
			new LuaMethod("checkAppVersion", checkAppVersion),
			new LuaMethod("login", login),
			new LuaMethod("switchUser", switchUser),
			new LuaMethod("logout", logout),
			new LuaMethod("log", log),
			new LuaMethod("pay", pay),
			new LuaMethod("showAssistant", showAssistant),
			new LuaMethod("closeAssistant", closeAssistant),
			new LuaMethod("exit", exit),
			new LuaMethod("getTelephony", getTelephony),
			new LuaMethod("sdkCall", sdkCall),
			new LuaMethod("showCustomerService", showCustomerService),
			new LuaMethod("showUserCenter", showUserCenter),
			new LuaMethod("showBBS", showBBS),
			new LuaMethod("showHomeWeb", showHomeWeb),
			new LuaMethod("showGift", showGift),
			new LuaMethod("showSociety", showSociety),
			new LuaMethod("startTalk", startTalk),
			new LuaMethod("stopTalk", stopTalk),
			new LuaMethod("playTalk", playTalk),
			new LuaMethod("stopPlayTalk", stopPlayTalk),
			new LuaMethod("pcmToMp3", pcmToMp3),
			new LuaMethod("uploadVoice", uploadVoice),
			new LuaMethod("downloadVoice", downloadVoice),
			new LuaMethod("setOauthData", setOauthData),
			new LuaMethod("initYunvaSDK", initYunvaSDK),
			new LuaMethod("loginBinding", loginBinding),
			new LuaMethod("logoutYunva", logoutYunva),
			new LuaMethod("uploadVoiceMessage", uploadVoiceMessage),
			new LuaMethod("openMic", openMic),
			new LuaMethod("closeMic", closeMic),
			new LuaMethod("setPausePlayAudio", setPausePlayAudio),
			new LuaMethod("isPausePlayAudio", isPausePlayAudio),
			new LuaMethod("getShareInfo", getShareInfo),
			new LuaMethod("share", share),
			new LuaMethod("copyTextToClipboard", copyTextToClipboard),
			new LuaMethod("getTextFromClipboard", getTextFromClipboard),
			new LuaMethod("savePng", savePng),
			new LuaMethod("saveMyQrCode", saveMyQrCode),
			new LuaMethod("uploadImage", uploadImage),
			new LuaMethod("initSdkLog", initSdkLog),
			new LuaMethod("getSdkLog", getSdkLog),
			new LuaMethod("setSdkLog", setSdkLog),
			new LuaMethod("TLog", TLog),
			new LuaMethod("TLogSetDebug", TLogSetDebug),
			new LuaMethod("isSurportChuShouTv", isSurportChuShouTv),
			new LuaMethod("openChuShouTv", openChuShouTv),
			new LuaMethod("openJingmoAccount", openJingmoAccount),
			new LuaMethod("isSurportPopPage", isSurportPopPage),
			new LuaMethod("openPopPage", openPopPage),
			new LuaMethod("isSurportHandshank", isSurportHandshank),
			new LuaMethod("handshankListener", handshankListener),
			new LuaMethod("handshankShowButton", handshankShowButton),
			new LuaMethod("handshankHideButton", handshankHideButton),
			new LuaMethod("New", _CreateSDKProxy),
			new LuaMethod("GetClassType", GetClassType),
		};

		// Each LuaField pairs a member name with a getter and an optional setter; instance and
		// platformName pass null as setter, so this binding offers Lua no way to assign them,
		// while editorMode is readable and writable.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("editorMode", get_editorMode, set_editorMode),
			new LuaField("instance", get_instance, null),
			new LuaField("platformName", get_platformName, null),
		};

		// Registers the library under the name SDKProxy for the type SDKProxy, with object given
		// as the base type.
		LuaScriptMgr.RegisterLib(L, "SDKProxy", typeof(SDKProxy), regs, fields, typeof(object));
	}

	/// <summary>
	/// The attribute marks this static method as a callback that native Lua code may invoke, which
	/// ahead-of-time compiled Mono targets need for delegates passed to native code; the same holds
	/// for every callback below.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateSDKProxy(IntPtr L)
	{
		// Counts the values on the Lua stack, that is, the arguments Lua passed to New.
		int count = LuaDLL.lua_gettop(L);

		// Only a call with no arguments builds an object: SDKProxy.New() leaves one new SDKProxy
		// on the stack, while SDKProxy.New(1) has a count of 1 and takes the error branch.
		if (count == 0)
		{
			SDKProxy obj = new SDKProxy();
			LuaScriptMgr.PushObject(L, obj);
			// The return value tells Lua how many results were pushed; here one, the new object.
			return 1;
		}
		else
		{
			// luaL_error raises a Lua error carrying this message back to the calling script.
			LuaDLL.luaL_error(L, "invalid arguments to method: SDKProxy.New");
		}

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		// Pushes the Type object cached in classType, giving Lua one result.
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_editorMode(IntPtr L)
	{
		// A field getter receives the object being indexed in slot 1; GetLuaObject fetches it and
		// the cast yields null when nothing usable is there.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		SDKProxy obj = (SDKProxy)o;

		// On a null receiver the message depends on the Lua type in slot 1: a table gets an
		// unknown member message, anything else, nil included, gets the nil index message.
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name editorMode");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index editorMode on a nil value");
			}
		}

		// Pushes the current editorMode of the indexed object as the single result.
		LuaScriptMgr.Push(L, obj.editorMode);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_instance(IntPtr L)
	{
		// instance is static, so this getter never looks at the stack arguments and pushes
		// SDKProxy.instance through PushObject.
		LuaScriptMgr.PushObject(L, SDKProxy.instance);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_platformName(IntPtr L)
	{
		// Same receiver lookup as get_editorMode, with messages naming platformName.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		SDKProxy obj = (SDKProxy)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name platformName");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index platformName on a nil value");
			}
		}

		// Pushes platformName of the receiver as the single result.
		LuaScriptMgr.Push(L, obj.platformName);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_editorMode(IntPtr L)
	{
		// A field setter also receives the target object in slot 1 and is checked the same way as
		// the getters before anything is written.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		SDKProxy obj = (SDKProxy)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name editorMode");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index editorMode on a nil value");
			}
		}

		// The new value is read from slot 3, skipping slot 2, and converted with GetBoolean before
		// it is assigned; nothing is returned to Lua.
		obj.editorMode = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int isSDKEnabled(IntPtr L)
	{
		// GetNetObjectSelf fetches the receiver from slot 1, passing the type name SDKProxy; every
		// instance callback below starts with this same lookup.
		SDKProxy obj = (SDKProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "SDKProxy");
		bool o = obj.isSDKEnabled();
		// Pushes the bool answer, so Lua receives exactly one value.
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetSDKEnabled(IntPtr L)
	{
		SDKProxy obj = (SDKProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "SDKProxy");
		// The flag is read from slot 2 because slot 1 holds the receiver.
		bool arg0 = LuaScriptMgr.GetBoolean(L, 2);
		obj.SetSDKEnabled(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getPlatformId(IntPtr L)
	{
		SDKProxy obj = (SDKProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "SDKProxy");
		// String results pass straight through to Lua via Push, and the callback reports one
		// result.
		string o = obj.getPlatformId();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getPlatformTag(IntPtr L)
	{
		SDKProxy obj = (SDKProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "SDKProxy");
		string o = obj.getPlatformTag();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getRawFNPid(IntPtr L)
	{
		SDKProxy obj = (SDKProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "SDKProxy");
		string o = obj.getRawFNPid();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getRawFNPTag(IntPtr L)
	{
		SDKProxy obj = (SDKProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "SDKProxy");
		string o = obj.getRawFNPTag();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getSyChannel(IntPtr L)
	{
		SDKProxy obj = (SDKProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "SDKProxy");
		string o = obj.getSyChannel();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getFNGid(IntPtr L)
	{
		SDKProxy obj = (SDKProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "SDKProxy");
		string o = obj.getFNGid();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setDefaultCallbackGameObj(IntPtr L)
	{
		SDKProxy obj = (SDKProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "SDKProxy");
		// Forwards a single string from slot 2; this callback returns no values to Lua.
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.setDefaultCallbackGameObj(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int toast(IntPtr L)
	{
		SDKProxy obj = (SDKProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "SDKProxy");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		// toast follows the same one-string pattern, reading its text from slot 2.
		obj.toast(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int showConfirm(IntPtr L)
	{
		SDKProxy obj = (SDKProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "SDKProxy");
		// Slots 2 to 5 supply four strings, read in order and passed to showConfirm in that same
		// order.
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		string arg2 = LuaScriptMgr.GetLuaString(L, 4);
		string arg3 = LuaScriptMgr.GetLuaString(L, 5);
		// Slots 6 and 7 each hold a callback, and each is turned into an SDKProxy.callback
		// delegate before the call.
		SDKProxy.callback arg4 = null;
		LuaTypes funcType4 = LuaDLL.lua_type(L, 6);

		// Any value that is not a Lua function goes through GetNetObject, which must yield
		// something convertible to SDKProxy.callback for the cast to succeed.
		if (funcType4 != LuaTypes.LUA_TFUNCTION)
		{
			 arg4 = (SDKProxy.callback)LuaScriptMgr.GetNetObject(L, 6, typeof(SDKProxy.callback));
		}
		else
		{
			// For a Lua function, the LuaFunction reference is captured by the lambda, so it stays
			// reachable for as long as the delegate is held.
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 6);
			arg4 = () =>
			{
				// The wrapper calls the Lua function with no arguments and ignores anything it
				// returns, matching a delegate that takes and returns nothing.
				func.Call();
return;
			};
		}

		SDKProxy.callback arg5 = null;
		// Same conversion for the second callback, read from slot 7.
		LuaTypes funcType5 = LuaDLL.lua_type(L, 7);

		if (funcType5 != LuaTypes.LUA_TFUNCTION)
		{
			 arg5 = (SDKProxy.callback)LuaScriptMgr.GetNetObject(L, 7, typeof(SDKProxy.callback));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 7);
			arg5 = () =>
			{
				func.Call();
return;
			};
		}

		// Both delegates are passed together with the four strings; Lua gets no return value from
		// this call.
		obj.showConfirm(arg0, arg1, arg2, arg3, arg4, arg5);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int callback_showConfirm(IntPtr L)
	{
		SDKProxy obj = (SDKProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "SDKProxy");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		// Takes one string from slot 2 and forwards it to callback_showConfirm on the receiver.
		obj.callback_showConfirm(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getPackageName(IntPtr L)
	{
		SDKProxy obj = (SDKProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "SDKProxy");
		string o = obj.getPackageName();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getVersionCode(IntPtr L)
	{
		SDKProxy obj = (SDKProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "SDKProxy");
		string o = obj.getVersionCode();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getVersionName(IntPtr L)
	{
		SDKProxy obj = (SDKProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "SDKProxy");
		string o = obj.getVersionName();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getNetworkStatus(IntPtr L)
	{
		SDKProxy obj = (SDKProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "SDKProxy");
		// The CheckNetworkStatusResult value is pushed through Push as one result.
		CheckNetworkStatusResult o = obj.getNetworkStatus();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int checkAppVersion(IntPtr L)
	{
		SDKProxy obj = (SDKProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "SDKProxy");
		// Calls that take only the receiver, like this one and login, switchUser, logout, exit and
		// the show methods below, forward nothing but the call itself and return no values.
		obj.checkAppVersion();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int login(IntPtr L)
	{
		SDKProxy obj = (SDKProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "SDKProxy");
		obj.login();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int switchUser(IntPtr L)
	{
		SDKProxy obj = (SDKProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "SDKProxy");
		obj.switchUser();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int logout(IntPtr L)
	{
		SDKProxy obj = (SDKProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "SDKProxy");
		obj.logout();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int log(IntPtr L)
	{
		SDKProxy obj = (SDKProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "SDKProxy");
		// The first argument is taken with GetNetObject as an SdkLogType rather than read as a Lua
		// number, so slot 2 must hold something that converts to that type.
		SdkLogType arg0 = (SdkLogType)LuaScriptMgr.GetNetObject(L, 2, typeof(SdkLogType));
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		string arg2 = LuaScriptMgr.GetLuaString(L, 4);
		string arg3 = LuaScriptMgr.GetLuaString(L, 5);
		string arg4 = LuaScriptMgr.GetLuaString(L, 6);
		string arg5 = LuaScriptMgr.GetLuaString(L, 7);
		string arg6 = LuaScriptMgr.GetLuaString(L, 8);
		// The six strings from slots 3 to 8 are forwarded in order after the log type.
		obj.log(arg0, arg1, arg2, arg3, arg4, arg5, arg6);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int pay(IntPtr L)
	{
		SDKProxy obj = (SDKProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "SDKProxy");
		// pay takes twelve strings from slots 2 to 13 in order; a script that shifts one argument
		// moves every later value into the wrong parameter.
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		string arg2 = LuaScriptMgr.GetLuaString(L, 4);
		string arg3 = LuaScriptMgr.GetLuaString(L, 5);
		string arg4 = LuaScriptMgr.GetLuaString(L, 6);
		string arg5 = LuaScriptMgr.GetLuaString(L, 7);
		string arg6 = LuaScriptMgr.GetLuaString(L, 8);
		string arg7 = LuaScriptMgr.GetLuaString(L, 9);
		string arg8 = LuaScriptMgr.GetLuaString(L, 10);
		string arg9 = LuaScriptMgr.GetLuaString(L, 11);
		string arg10 = LuaScriptMgr.GetLuaString(L, 12);
		string arg11 = LuaScriptMgr.GetLuaString(L, 13);
		// The call returns nothing to Lua, so any outcome of the payment is not reported through
		// this callback.
		obj.pay(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8, arg9, arg10, arg11);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int showAssistant(IntPtr L)
	{
		SDKProxy obj = (SDKProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "SDKProxy");
		obj.showAssistant();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int closeAssistant(IntPtr L)
	{
		SDKProxy obj = (SDKProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "SDKProxy");
		obj.closeAssistant();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int exit(IntPtr L)
	{
		SDKProxy obj = (SDKProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "SDKProxy");
		obj.exit();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getTelephony(IntPtr L)
	{
		SDKProxy obj = (SDKProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "SDKProxy");
		// Pushes the telephony string as one result.
		string o = obj.getTelephony();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int sdkCall(IntPtr L)
	{
		SDKProxy obj = (SDKProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "SDKProxy");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		// Passes the single string from slot 2 unchanged to sdkCall.
		obj.sdkCall(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int showCustomerService(IntPtr L)
	{
		SDKProxy obj = (SDKProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "SDKProxy");
		obj.showCustomerService();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int showUserCenter(IntPtr L)
	{
		SDKProxy obj = (SDKProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "SDKProxy");
		obj.showUserCenter();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int showBBS(IntPtr L)
	{
		SDKProxy obj = (SDKProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "SDKProxy");
		obj.showBBS();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int showHomeWeb(IntPtr L)
	{
		SDKProxy obj = (SDKProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "SDKProxy");
		obj.showHomeWeb();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int showGift(IntPtr L)
	{
		SDKProxy obj = (SDKProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "SDKProxy");
		obj.showGift();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int showSociety(IntPtr L)
	{
		SDKProxy obj = (SDKProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "SDKProxy");
		obj.showSociety();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int startTalk(IntPtr L)
	{
		SDKProxy obj = (SDKProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "SDKProxy");
		// startTalk takes four strings from slots 2 to 5.
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		string arg2 = LuaScriptMgr.GetLuaString(L, 4);
		string arg3 = LuaScriptMgr.GetLuaString(L, 5);
		obj.startTalk(arg0, arg1, arg2, arg3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int stopTalk(IntPtr L)
	{
		SDKProxy obj = (SDKProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "SDKProxy");
		obj.stopTalk();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int playTalk(IntPtr L)
	{
		SDKProxy obj = (SDKProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "SDKProxy");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		// playTalk takes one string from slot 2.
		obj.playTalk(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int stopPlayTalk(IntPtr L)
	{
		SDKProxy obj = (SDKProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "SDKProxy");
		obj.stopPlayTalk();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int pcmToMp3(IntPtr L)
	{
		SDKProxy obj = (SDKProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "SDKProxy");
		// Two strings, from slots 2 and 3, are passed to pcmToMp3 in that order.
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		obj.pcmToMp3(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int uploadVoice(IntPtr L)
	{
		SDKProxy obj = (SDKProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "SDKProxy");
		// uploadVoice and downloadVoice each read three strings from slots 2 to 4.
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		string arg2 = LuaScriptMgr.GetLuaString(L, 4);
		obj.uploadVoice(arg0, arg1, arg2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int downloadVoice(IntPtr L)
	{
		SDKProxy obj = (SDKProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "SDKProxy");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		string arg2 = LuaScriptMgr.GetLuaString(L, 4);
		obj.downloadVoice(arg0, arg1, arg2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setOauthData(IntPtr L)
	{
		SDKProxy obj = (SDKProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "SDKProxy");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		// setOauthData forwards one string from slot 2.
		obj.setOauthData(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int initYunvaSDK(IntPtr L)
	{
		SDKProxy obj = (SDKProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "SDKProxy");
		obj.initYunvaSDK();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int loginBinding(IntPtr L)
	{
		SDKProxy obj = (SDKProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "SDKProxy");
		// loginBinding forwards two strings from slots 2 and 3.
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		obj.loginBinding(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int logoutYunva(IntPtr L)
	{
		SDKProxy obj = (SDKProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "SDKProxy");
		obj.logoutYunva();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int uploadVoiceMessage(IntPtr L)
	{
		SDKProxy obj = (SDKProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "SDKProxy");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		// Lua numbers arrive as doubles and the cast to long truncates toward zero, so 12.9
		// becomes 12; doubles represent consecutive integers exactly only up to 2^53, so an
		// argument like 2^53 + 1 already reaches here as 2^53.
		long arg1 = (long)LuaScriptMgr.GetNumber(L, 3);
		string arg2 = LuaScriptMgr.GetLuaString(L, 4);
		obj.uploadVoiceMessage(arg0, arg1, arg2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int openMic(IntPtr L)
	{
		SDKProxy obj = (SDKProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "SDKProxy");
		// openMic and closeMic each forward one string from slot 2.
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.openMic(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int closeMic(IntPtr L)
	{
		SDKProxy obj = (SDKProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "SDKProxy");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.closeMic(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setPausePlayAudio(IntPtr L)
	{
		SDKProxy obj = (SDKProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "SDKProxy");
		// The pause flag is read from slot 2 with GetBoolean.
		bool arg0 = LuaScriptMgr.GetBoolean(L, 2);
		obj.setPausePlayAudio(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int isPausePlayAudio(IntPtr L)
	{
		SDKProxy obj = (SDKProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "SDKProxy");
		// Pushes whether audio playback is paused as one bool result.
		bool o = obj.isPausePlayAudio();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getShareInfo(IntPtr L)
	{
		SDKProxy obj = (SDKProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "SDKProxy");
		// getShareInfo reads seven strings from slots 2 to 8 and returns 0, so Lua receives no
		// values from this call.
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		string arg2 = LuaScriptMgr.GetLuaString(L, 4);
		string arg3 = LuaScriptMgr.GetLuaString(L, 5);
		string arg4 = LuaScriptMgr.GetLuaString(L, 6);
		string arg5 = LuaScriptMgr.GetLuaString(L, 7);
		string arg6 = LuaScriptMgr.GetLuaString(L, 8);
		obj.getShareInfo(arg0, arg1, arg2, arg3, arg4, arg5, arg6);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int share(IntPtr L)
	{
		SDKProxy obj = (SDKProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "SDKProxy");
		// share forwards five strings from slots 2 to 6.
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		string arg2 = LuaScriptMgr.GetLuaString(L, 4);
		string arg3 = LuaScriptMgr.GetLuaString(L, 5);
		string arg4 = LuaScriptMgr.GetLuaString(L, 6);
		obj.share(arg0, arg1, arg2, arg3, arg4);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int copyTextToClipboard(IntPtr L)
	{
		SDKProxy obj = (SDKProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "SDKProxy");
		// The text to copy is read from slot 2.
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.copyTextToClipboard(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getTextFromClipboard(IntPtr L)
	{
		SDKProxy obj = (SDKProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "SDKProxy");
		// Pushes the clipboard text as one result.
		string o = obj.getTextFromClipboard();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int savePng(IntPtr L)
	{
		SDKProxy obj = (SDKProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "SDKProxy");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		// The second argument is fetched with GetUnityObject as a RawImage, so slot 3 must hold a
		// Unity object of that type.
		UnityEngine.UI.RawImage arg1 = (UnityEngine.UI.RawImage)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.UI.RawImage));
		obj.savePng(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int saveMyQrCode(IntPtr L)
	{
		SDKProxy obj = (SDKProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "SDKProxy");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		// saveMyQrCode takes two strings from slots 2 and 3.
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		obj.saveMyQrCode(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int uploadImage(IntPtr L)
	{
		SDKProxy obj = (SDKProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "SDKProxy");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.uploadImage(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int initSdkLog(IntPtr L)
	{
		SDKProxy obj = (SDKProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "SDKProxy");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		// initSdkLog reads a string from slot 2 and a bool from slot 3.
		bool arg1 = LuaScriptMgr.GetBoolean(L, 3);
		obj.initSdkLog(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getSdkLog(IntPtr L)
	{
		SDKProxy obj = (SDKProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "SDKProxy");
		// Pushes the SDK log string as one result.
		string o = obj.getSdkLog();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setSdkLog(IntPtr L)
	{
		SDKProxy obj = (SDKProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "SDKProxy");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.setSdkLog(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int TLog(IntPtr L)
	{
		SDKProxy obj = (SDKProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "SDKProxy");
		// The number from slot 2 is cast to int, truncating toward zero, so 3.7 becomes 3 and -3.7
		// becomes -3.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		obj.TLog(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int TLogSetDebug(IntPtr L)
	{
		SDKProxy obj = (SDKProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "SDKProxy");
		// TLogSetDebug forwards one string from slot 2.
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.TLogSetDebug(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int isSurportChuShouTv(IntPtr L)
	{
		SDKProxy obj = (SDKProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "SDKProxy");
		// The support checks here and below push a single bool result for Lua to test.
		bool o = obj.isSurportChuShouTv();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int openChuShouTv(IntPtr L)
	{
		SDKProxy obj = (SDKProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "SDKProxy");
		obj.openChuShouTv();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int openJingmoAccount(IntPtr L)
	{
		SDKProxy obj = (SDKProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "SDKProxy");
		obj.openJingmoAccount();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int isSurportPopPage(IntPtr L)
	{
		SDKProxy obj = (SDKProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "SDKProxy");
		bool o = obj.isSurportPopPage();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int openPopPage(IntPtr L)
	{
		SDKProxy obj = (SDKProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "SDKProxy");
		obj.openPopPage();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int isSurportHandshank(IntPtr L)
	{
		SDKProxy obj = (SDKProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "SDKProxy");
		bool o = obj.isSurportHandshank();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int handshankListener(IntPtr L)
	{
		SDKProxy obj = (SDKProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "SDKProxy");
		obj.handshankListener();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int handshankShowButton(IntPtr L)
	{
		SDKProxy obj = (SDKProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "SDKProxy");
		obj.handshankShowButton();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int handshankHideButton(IntPtr L)
	{
		SDKProxy obj = (SDKProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "SDKProxy");
		obj.handshankHideButton();
		return 0;
	}

	/// <summary>
	/// Caches the SDKProxy Type so GetClassType can push it without calling typeof on each request.
	/// </summary>
	static Type classType = typeof(SDKProxy);
}
