/*
 * Exposes the static members of Core.Utils.PhoneUtil to Lua scripts. Register builds one table of
 * method bindings and one of field getter/setter pairs, then hands both to
 * LuaScriptMgr.RegisterLib under the Lua name "Core.Utils.PhoneUtil". Each binding is a static
 * callback that receives the Lua state pointer. It reads its arguments off the Lua stack by
 * position, forwards them to the matching PhoneUtil member, pushes any result, and returns how
 * many values it pushed. Field setters write straight through to PhoneUtil's static members, so a
 * value assigned from Lua is the one C# code sees afterwards. Register must run before any Lua
 * code uses these names.
 */
using LuaInterface;

public class Core_Utils_PhoneUtilWrap
{
	/// <summary>
	/// The quoted strings are the names Lua code calls, and each is paired with the callback that
	/// serves it. Renaming a string changes the Lua-facing API without touching C#. "New" is the
	/// constructor binding, which maps to _CreateCore_Utils_PhoneUtil.
	/// </summary>
	public static void Register(System.IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("Vibrate", Vibrate),
			new LuaMethod("DonotSleep", DonotSleep),
			new LuaMethod("CopyTextToPhone", CopyTextToPhone),
			new LuaMethod("GetOSVersion", GetOSVersion),
			new LuaMethod("GetAppVersion", GetAppVersion),
			new LuaMethod("GetSpeechInitState", GetSpeechInitState),
			new LuaMethod("ReceiveAppVersion", ReceiveAppVersion),
			new LuaMethod("GetOperator", GetOperator),
			new LuaMethod("GetNetWorkType", GetNetWorkType),
			new LuaMethod("GetBattery", GetBattery),
			new LuaMethod("IsBatteryCharge", IsBatteryCharge),
			new LuaMethod("SetBatteryState", SetBatteryState),
			new LuaMethod("GetPhoneWifiValue", GetPhoneWifiValue),
			new LuaMethod("GetSingelValue", GetSingelValue),
			new LuaMethod("ReceiveNetWorkType", ReceiveNetWorkType),
			new LuaMethod("GetIPAddress", GetIPAddress),
			new LuaMethod("StartPopMessage", StartPopMessage),
			new LuaMethod("GetProcessInfo", GetProcessInfo),
			new LuaMethod("bugAlert", bugAlert),
			new LuaMethod("restartGame", restartGame),
			new LuaMethod("StartTalk", StartTalk),
			new LuaMethod("StopTalk", StopTalk),
			new LuaMethod("EndTalk", EndTalk),
			new LuaMethod("PlayTalk", PlayTalk),
			new LuaMethod("SetVolume", SetVolume),
			new LuaMethod("GetUsedMem", GetUsedMem),
			new LuaMethod("SetTexture", SetTexture),
			new LuaMethod("CheckFileExist", CheckFileExist),
			new LuaMethod("savePng", savePng),
			new LuaMethod("New", _CreateCore_Utils_PhoneUtil),
			new LuaMethod("GetClassType", GetClassType),
		};

		// Each LuaField pairs a getter and a setter for one static PhoneUtil member. Reading or
		// assigning that name from Lua is routed to these two callbacks.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("device_id", get_device_id, set_device_id),
			new LuaField("os", get_os, set_os),
			new LuaField("os_version", get_os_version, set_os_version),
			new LuaField("device", get_device, set_device),
			new LuaField("device_type", get_device_type, set_device_type),
			new LuaField("screen", get_screen, set_screen),
			new LuaField("mno", get_mno, set_mno),
			new LuaField("nm", get_nm, set_nm),
			new LuaField("ip", get_ip, set_ip),
			new LuaField("processInfo", get_processInfo, set_processInfo),
			new LuaField("processorFrequency", get_processorFrequency, set_processorFrequency),
			new LuaField("processorCount", get_processorCount, set_processorCount),
			new LuaField("processorType", get_processorType, set_processorType),
			new LuaField("systemMemorySize", get_systemMemorySize, set_systemMemorySize),
			new LuaField("graphicsMemorySize", get_graphicsMemorySize, set_graphicsMemorySize),
			new LuaField("isInBackground", get_isInBackground, set_isInBackground),
			new LuaField("Battery", get_Battery, set_Battery),
			new LuaField("BatteryState", get_BatteryState, set_BatteryState),
			new LuaField("WifiName", get_WifiName, set_WifiName),
			new LuaField("WifiStrength", get_WifiStrength, set_WifiStrength),
			new LuaField("WifiSpeed", get_WifiSpeed, set_WifiSpeed),
		};

		// This registers the library under the dotted Lua name, with PhoneUtil as the bound type
		// and typeof(object) passed as the base type.
		LuaScriptMgr.RegisterLib(L, "Core.Utils.PhoneUtil", typeof(Core.Utils.PhoneUtil), regs, fields, typeof(object));
	}

	/// <summary>
	/// The MonoPInvokeCallback attribute lets the native Lua runtime call this static method under
	/// ahead-of-time compilation. Every callback in this class carries it for the same reason.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateCore_Utils_PhoneUtil(System.IntPtr L)
	{
		// lua_gettop gives the number of values on the stack, which here is the number of
		// arguments passed to New.
		int count = LuaDLL.lua_gettop(L);

		// Only an argument-free call is accepted. For example, New() pushes one fresh PhoneUtil
		// and returns 1, while New(5) takes the error branch.
		if (count == 0)
		{
			Core.Utils.PhoneUtil obj = new Core.Utils.PhoneUtil();
			LuaScriptMgr.PushObject(L, obj);			
			return 1;
		}
		else
		{
			// luaL_error raises a Lua error carrying this message. The following return exists to
			// satisfy the C# compiler.
			LuaDLL.luaL_error(L, "invalid arguments to method: Core.Utils.PhoneUtil.New");
			return 0;
		}		
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(System.IntPtr L)
	{
		// This pushes the System.Type cached in classType, which is declared at the bottom of the
		// class.
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_device_id(System.IntPtr L)
	{
		// Every get_ callback follows this shape: it pushes the current static value and returns
		// 1, so Lua receives exactly one value.
		LuaScriptMgr.Push(L, Core.Utils.PhoneUtil.device_id);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_os(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, Core.Utils.PhoneUtil.os);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_os_version(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, Core.Utils.PhoneUtil.os_version);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_device(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, Core.Utils.PhoneUtil.device);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_device_type(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, Core.Utils.PhoneUtil.device_type);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_screen(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, Core.Utils.PhoneUtil.screen);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_mno(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, Core.Utils.PhoneUtil.mno);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_nm(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, Core.Utils.PhoneUtil.nm);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ip(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, Core.Utils.PhoneUtil.ip);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_processInfo(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, Core.Utils.PhoneUtil.processInfo);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_processorFrequency(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, Core.Utils.PhoneUtil.processorFrequency);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_processorCount(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, Core.Utils.PhoneUtil.processorCount);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_processorType(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, Core.Utils.PhoneUtil.processorType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_systemMemorySize(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, Core.Utils.PhoneUtil.systemMemorySize);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_graphicsMemorySize(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, Core.Utils.PhoneUtil.graphicsMemorySize);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_isInBackground(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, Core.Utils.PhoneUtil.isInBackground);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Battery(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, Core.Utils.PhoneUtil.Battery);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_BatteryState(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, Core.Utils.PhoneUtil.BatteryState);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_WifiName(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, Core.Utils.PhoneUtil.WifiName);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_WifiStrength(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, Core.Utils.PhoneUtil.WifiStrength);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_WifiSpeed(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, Core.Utils.PhoneUtil.WifiSpeed);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_device_id(System.IntPtr L)
	{
		// Every set_ callback reads the new value from stack slot 3, because a field assignment
		// places the table and the key in slots 1 and 2 before the value. Nothing is pushed back,
		// so each setter returns 0.
		Core.Utils.PhoneUtil.device_id = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_os(System.IntPtr L)
	{
		Core.Utils.PhoneUtil.os = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_os_version(System.IntPtr L)
	{
		Core.Utils.PhoneUtil.os_version = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_device(System.IntPtr L)
	{
		Core.Utils.PhoneUtil.device = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_device_type(System.IntPtr L)
	{
		Core.Utils.PhoneUtil.device_type = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_screen(System.IntPtr L)
	{
		Core.Utils.PhoneUtil.screen = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_mno(System.IntPtr L)
	{
		Core.Utils.PhoneUtil.mno = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_nm(System.IntPtr L)
	{
		Core.Utils.PhoneUtil.nm = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_ip(System.IntPtr L)
	{
		Core.Utils.PhoneUtil.ip = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_processInfo(System.IntPtr L)
	{
		Core.Utils.PhoneUtil.processInfo = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_processorFrequency(System.IntPtr L)
	{
		// The cast truncates the Lua number toward zero. For example, 2.9 is stored as 2 and -2.9
		// as -2.
		Core.Utils.PhoneUtil.processorFrequency = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_processorCount(System.IntPtr L)
	{
		Core.Utils.PhoneUtil.processorCount = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_processorType(System.IntPtr L)
	{
		Core.Utils.PhoneUtil.processorType = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_systemMemorySize(System.IntPtr L)
	{
		Core.Utils.PhoneUtil.systemMemorySize = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_graphicsMemorySize(System.IntPtr L)
	{
		Core.Utils.PhoneUtil.graphicsMemorySize = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_isInBackground(System.IntPtr L)
	{
		// The Lua value in slot 3 is read as a boolean before it is stored.
		Core.Utils.PhoneUtil.isInBackground = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_Battery(System.IntPtr L)
	{
		// The same truncating cast applies here and in the other Int32 setters below.
		Core.Utils.PhoneUtil.Battery = (System.Int32)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_BatteryState(System.IntPtr L)
	{
		Core.Utils.PhoneUtil.BatteryState = (System.Int32)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_WifiName(System.IntPtr L)
	{
		Core.Utils.PhoneUtil.WifiName = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_WifiStrength(System.IntPtr L)
	{
		Core.Utils.PhoneUtil.WifiStrength = (System.Int32)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_WifiSpeed(System.IntPtr L)
	{
		Core.Utils.PhoneUtil.WifiSpeed = (System.Int32)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Vibrate(System.IntPtr L)
	{
		// Calls with no result push nothing and return 0, so from Lua they yield no values.
		Core.Utils.PhoneUtil.Vibrate();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DonotSleep(System.IntPtr L)
	{
		Core.Utils.PhoneUtil.DonotSleep();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CopyTextToPhone(System.IntPtr L)
	{
		// Plain function bindings read their arguments from slot 1 upward, because no self object
		// sits below them on the stack.
		System.String arg0 = LuaScriptMgr.GetLuaString(L, 1);
		Core.Utils.PhoneUtil.CopyTextToPhone(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetOSVersion(System.IntPtr L)
	{
		// Nothing is pushed after this call, so Lua receives no value from it.
		Core.Utils.PhoneUtil.GetOSVersion();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetAppVersion(System.IntPtr L)
	{
		Core.Utils.PhoneUtil.GetAppVersion();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetSpeechInitState(System.IntPtr L)
	{
		Core.Utils.PhoneUtil.GetSpeechInitState();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReceiveAppVersion(System.IntPtr L)
	{
		System.String arg0 = LuaScriptMgr.GetLuaString(L, 1);
		Core.Utils.PhoneUtil.ReceiveAppVersion(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetOperator(System.IntPtr L)
	{
		Core.Utils.PhoneUtil.GetOperator();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetNetWorkType(System.IntPtr L)
	{
		// The string result is pushed and the callback returns 1, so Lua receives one value.
		System.String o = Core.Utils.PhoneUtil.GetNetWorkType();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetBattery(System.IntPtr L)
	{
		// The float result reaches Lua as an ordinary number.
		System.Single o = Core.Utils.PhoneUtil.GetBattery();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsBatteryCharge(System.IntPtr L)
	{
		System.Boolean o = Core.Utils.PhoneUtil.IsBatteryCharge();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetBatteryState(System.IntPtr L)
	{
		// The number in slot 1 is truncated to an integer before it is passed on.
		System.Int32 arg0 = (System.Int32)LuaScriptMgr.GetNumber(L, 1);
		Core.Utils.PhoneUtil.SetBatteryState(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetPhoneWifiValue(System.IntPtr L)
	{
		System.Int32 o = Core.Utils.PhoneUtil.GetPhoneWifiValue();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetSingelValue(System.IntPtr L)
	{
		System.Int32 o = Core.Utils.PhoneUtil.GetSingelValue();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReceiveNetWorkType(System.IntPtr L)
	{
		System.String arg0 = LuaScriptMgr.GetLuaString(L, 1);
		Core.Utils.PhoneUtil.ReceiveNetWorkType(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetIPAddress(System.IntPtr L)
	{
		Core.Utils.PhoneUtil.GetIPAddress();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int StartPopMessage(System.IntPtr L)
	{
		// The first argument is truncated to an integer. The second is read from slot 2 as an
		// array of booleans.
		System.Int32 arg0 = (System.Int32)LuaScriptMgr.GetNumber(L, 1);
		System.Boolean[] arg1 = LuaScriptMgr.GetArrayBool(L, 2);
		Core.Utils.PhoneUtil.StartPopMessage(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetProcessInfo(System.IntPtr L)
	{
		Core.Utils.PhoneUtil.GetProcessInfo();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int bugAlert(System.IntPtr L)
	{
		System.String arg0 = LuaScriptMgr.GetLuaString(L, 1);
		Core.Utils.PhoneUtil.bugAlert(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int restartGame(System.IntPtr L)
	{
		// The Lua number is truncated to a 64-bit integer. The integer result is pushed back,
		// giving Lua one value.
		System.Int64 arg0 = (System.Int64)LuaScriptMgr.GetNumber(L, 1);
		System.Int32 o = Core.Utils.PhoneUtil.restartGame(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int StartTalk(System.IntPtr L)
	{
        // StartTalk accepts a callback in either of two forms: a Lua function, or a MsgCallBack
        // delegate object already held on the Lua side.
        Core.Utils.PhoneUtilDefine.MsgCallBack arg0 = null;
		LuaTypes funcType = LuaDLL.lua_type(L, 1);

		if (funcType != LuaTypes.LUA_TFUNCTION)
		{
			 // When slot 1 is not a Lua function, it is fetched as a .NET object and cast to
			 // MsgCallBack.
			 arg0 = (Core.Utils.PhoneUtilDefine.MsgCallBack)LuaScriptMgr.GetNetObject(L, 1, typeof(Core.Utils.PhoneUtilDefine.MsgCallBack));
		}
		else
		{ 
			// When slot 1 is a Lua function, it is wrapped in a delegate. The closure keeps both
			// the LuaFunction and the state pointer L alive for as long as PhoneUtil holds the
			// delegate.
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 1);
			arg0 = (param0) =>
			{
				// BeginPCall records the stack top, the callback's single argument is pushed, and
				// PCall runs the function with that one argument. EndPCall then restores the stack
				// to the recorded top, so repeated callbacks do not leave values on the stack.
				int top = func.BeginPCall();
				LuaScriptMgr.Push(L, param0);
				func.PCall(top, 1);
				func.EndPCall(top);
			};
		}

		Core.Utils.PhoneUtil.StartTalk(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int StopTalk(System.IntPtr L)
	{
		Core.Utils.PhoneUtil.StopTalk();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int EndTalk(System.IntPtr L)
	{
		System.String arg0 = LuaScriptMgr.GetLuaString(L, 1);
		Core.Utils.PhoneUtil.EndTalk(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PlayTalk(System.IntPtr L)
	{
		System.String arg0 = LuaScriptMgr.GetLuaString(L, 1);
		Core.Utils.PhoneUtil.PlayTalk(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetVolume(System.IntPtr L)
	{
		// The Lua number is narrowed to a float for the volume argument.
		System.Single arg0 = (System.Single)LuaScriptMgr.GetNumber(L, 1);
		Core.Utils.PhoneUtil.SetVolume(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetUsedMem(System.IntPtr L)
	{
		// The string result is pushed as one return value.
		System.String o = Core.Utils.PhoneUtil.GetUsedMem();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetTexture(System.IntPtr L)
	{
		// Slot 1 must hold a Unity RawImage, fetched with a type check against RawImage. Slot 2
		// holds the string argument.
		UnityEngine.UI.RawImage arg0 = (UnityEngine.UI.RawImage)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.UI.RawImage));
		System.String arg1 = LuaScriptMgr.GetLuaString(L, 2);
		Core.Utils.PhoneUtil.SetTexture(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CheckFileExist(System.IntPtr L)
	{
		// The string from slot 1 is passed as is. The boolean result returns to Lua as one value.
		System.String url = LuaScriptMgr.GetLuaString(L, 1);
		System.Boolean existb = Core.Utils.PhoneUtil.CheckFileExist(url);
		LuaScriptMgr.Push(L, existb);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int savePng(System.IntPtr L)
	{
		System.String arg0 = LuaScriptMgr.GetLuaString(L, 1);
		// Here the string comes first and the RawImage second, which is the reverse of
		// SetTexture's argument order.
		UnityEngine.UI.RawImage obj = (UnityEngine.UI.RawImage)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.UI.RawImage));
		Core.Utils.PhoneUtil.savePng(arg0, obj);
		return 0;
	}

	/// <summary>
	/// The Type object is computed once when the class is initialised and reused on every
	/// GetClassType call.
	/// </summary>
	static System.Type classType = typeof(Core.Utils.PhoneUtil);
}
