/*
 * Exposes GCloud.Voice.GCloudVoiceProxy to Lua scripts through LuaInterface. Register builds a
 * table of Lua-callable functions and a getter-only "instance" field, then registers them under
 * the type's full name. Each instance wrapper takes the proxy from stack slot 1, converts the
 * later slots into C# arguments, and calls the method of the same name. It then returns 0, so Lua
 * receives no return value. Only New, GetClassType and the instance getter push a result.
 */
using LuaInterface;

public class GCloud_Voice_GCloudVoiceProxyWrap
{
	public static void Register(System.IntPtr L)
	{
		// Maps each Lua-visible name to its static callback; "New" routes to the constructor
		// wrapper rather than to a method named New.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("GetEngine", GetEngine),
			new LuaMethod("SetAppInfo", SetAppInfo),
			new LuaMethod("SetMode", SetMode),
			new LuaMethod("Pause", Pause),
			new LuaMethod("JoinTeamRoom", JoinTeamRoom),
			new LuaMethod("JoinNationalRoom", JoinNationalRoom),
			new LuaMethod("QuitRoom", QuitRoom),
			new LuaMethod("OpenMic", OpenMic),
			new LuaMethod("CloseMic", CloseMic),
			new LuaMethod("OpenSpeaker", OpenSpeaker),
			new LuaMethod("CloseSpeaker", CloseSpeaker),
			new LuaMethod("SetSpeakerVolume", SetSpeakerVolume),
			new LuaMethod("Poll", Poll),
			new LuaMethod("CheckError", CheckError),
			new LuaMethod("New", _CreateGCloud_Voice_GCloudVoiceProxy),
			new LuaMethod("GetClassType", GetClassType),
		};

		// Only a getter is supplied for "instance", so Lua gets no C# setter for it.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("instance", get_instance, null),
		};

		// Registers the library under the dotted type name, passing typeof(object) as the base
		// type.
		LuaScriptMgr.RegisterLib(L, "GCloud.Voice.GCloudVoiceProxy", typeof(GCloud.Voice.GCloudVoiceProxy), regs, fields, typeof(object));
	}

	/// <summary>
	/// Mono AOT platforms need this attribute to pass a static C# method to native Lua as a
	/// callback; every wrapper here carries it.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int _CreateGCloud_Voice_GCloudVoiceProxy(System.IntPtr L)
	{
		// lua_gettop gives the number of arguments on the stack, and New accepts only zero. For
		// example, New(5) gives a count of 1 and takes the error branch.
		int count = LuaDLL.lua_gettop(L);

		if (count == 0)
		{
			GCloud.Voice.GCloudVoiceProxy obj = new GCloud.Voice.GCloudVoiceProxy();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else
		{
			// Raises a Lua error whose message names the Lua-side method, so the script sees which
			// call was misused.
			LuaDLL.luaL_error(L, "invalid arguments to method: GCloud.Voice.GCloudVoiceProxy.New");
		}

		return 0;
	}

	/// <summary>
	/// Caches the Type once so GetClassType can push it without looking it up on each call.
	/// </summary>
	static System.Type classType = typeof(GCloud.Voice.GCloudVoiceProxy);

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int GetClassType(System.IntPtr L)
	{ 
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_instance(System.IntPtr L)
	{
		// Hands Lua the static instance rather than a new object, so scripts calling through this
		// field share one proxy.
		LuaScriptMgr.PushObject(L, GCloud.Voice.GCloudVoiceProxy.instance);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int GetEngine(System.IntPtr L)
	{
		// Slot 1 must hold the proxy itself, so scripts call these wrappers with colon syntax,
		// e.g. proxy:GetEngine().
		GCloud.Voice.GCloudVoiceProxy obj = (GCloud.Voice.GCloudVoiceProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "GCloud.Voice.GCloudVoiceProxy");
		obj.GetEngine();
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int SetAppInfo(System.IntPtr L)
	{
		GCloud.Voice.GCloudVoiceProxy obj = (GCloud.Voice.GCloudVoiceProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "GCloud.Voice.GCloudVoiceProxy");
		// The three strings are read from slots 2 to 4 and passed in the same order.
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		string arg2 = LuaScriptMgr.GetLuaString(L, 4);
		obj.SetAppInfo(arg0,arg1,arg2);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int SetMode(System.IntPtr L)
	{
		GCloud.Voice.GCloudVoiceProxy obj = (GCloud.Voice.GCloudVoiceProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "GCloud.Voice.GCloudVoiceProxy");
		// GetNumber yields a Lua number, and the int cast truncates toward zero; a mode of 2.7
		// becomes 2.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		obj.SetMode(arg0);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int Pause(System.IntPtr L)
	{
		GCloud.Voice.GCloudVoiceProxy obj = (GCloud.Voice.GCloudVoiceProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "GCloud.Voice.GCloudVoiceProxy");
		// The pause flag comes from slot 2 as a Lua boolean.
		bool arg0 = LuaScriptMgr.GetBoolean(L, 2);
		obj.Pause(arg0);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int JoinTeamRoom(System.IntPtr L)
	{
		GCloud.Voice.GCloudVoiceProxy obj = (GCloud.Voice.GCloudVoiceProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "GCloud.Voice.GCloudVoiceProxy");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.JoinTeamRoom(arg0);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int JoinNationalRoom(System.IntPtr L)
	{
		GCloud.Voice.GCloudVoiceProxy obj = (GCloud.Voice.GCloudVoiceProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "GCloud.Voice.GCloudVoiceProxy");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		// The second room argument is truncated the same way, e.g. 10.9 becomes 10.
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 3);
		obj.JoinNationalRoom(arg0,arg1);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int QuitRoom(System.IntPtr L)
	{
		GCloud.Voice.GCloudVoiceProxy obj = (GCloud.Voice.GCloudVoiceProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "GCloud.Voice.GCloudVoiceProxy");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.QuitRoom(arg0);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int OpenMic(System.IntPtr L)
	{
		GCloud.Voice.GCloudVoiceProxy obj = (GCloud.Voice.GCloudVoiceProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "GCloud.Voice.GCloudVoiceProxy");
		obj.OpenMic();
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int CloseMic(System.IntPtr L)
	{
		GCloud.Voice.GCloudVoiceProxy obj = (GCloud.Voice.GCloudVoiceProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "GCloud.Voice.GCloudVoiceProxy");
		obj.CloseMic();
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int OpenSpeaker(System.IntPtr L)
	{
		GCloud.Voice.GCloudVoiceProxy obj = (GCloud.Voice.GCloudVoiceProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "GCloud.Voice.GCloudVoiceProxy");
		obj.OpenSpeaker();
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int CloseSpeaker(System.IntPtr L)
	{
		GCloud.Voice.GCloudVoiceProxy obj = (GCloud.Voice.GCloudVoiceProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "GCloud.Voice.GCloudVoiceProxy");
		obj.CloseSpeaker();
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int SetSpeakerVolume(System.IntPtr L)
	{
		GCloud.Voice.GCloudVoiceProxy obj = (GCloud.Voice.GCloudVoiceProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "GCloud.Voice.GCloudVoiceProxy");
		// The volume is truncated to an int before it reaches the proxy; any range check is left
		// to SetSpeakerVolume.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		obj.SetSpeakerVolume(arg0);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int Poll(System.IntPtr L)
	{
		GCloud.Voice.GCloudVoiceProxy obj = (GCloud.Voice.GCloudVoiceProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "GCloud.Voice.GCloudVoiceProxy");
		// Takes no arguments beyond self and returns nothing to Lua.
		obj.Poll();
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int CheckError(System.IntPtr L)
	{
		GCloud.Voice.GCloudVoiceProxy obj = (GCloud.Voice.GCloudVoiceProxy)LuaScriptMgr.GetNetObjectSelf(L, 1, "GCloud.Voice.GCloudVoiceProxy");
		// Both enum arguments arrive as boxed .NET objects in slots 2 and 3 and are unboxed by the
		// casts. Lua must pass the enum values themselves, not plain numbers.
		gcloud_voice.GCloudVoiceErr arg0 = (gcloud_voice.GCloudVoiceErr)LuaScriptMgr.GetNetObject(L, 2, typeof(gcloud_voice.GCloudVoiceErr));
		GCloud.Voice.GCloudVoiceErrType arg1 = (GCloud.Voice.GCloudVoiceErrType)LuaScriptMgr.GetNetObject(L, 3, typeof(GCloud.Voice.GCloudVoiceErrType));
		obj.CheckError(arg0,arg1);
		return 0;
	}
}
