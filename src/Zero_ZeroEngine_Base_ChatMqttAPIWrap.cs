/*
 * Exposes a static MQTT chat API to Lua. Apart from New and GetClassType, every bound method is
 * static and reads its arguments from stack slot 1 onward. Connection accepts its completion
 * callback either as a Lua function, wrapped in a parameterless Action, or as an existing .NET
 * Action. The two Client_ entries take a sender and an event-args object, so Lua can call those
 * handlers directly with .NET event data.
 */
using System;
using LuaInterface;

public class Zero_ZeroEngine_Base_ChatMqttAPIWrap {
	public static void Register(IntPtr L) {
		LuaMethod[] methods = new LuaMethod[]{
			new LuaMethod("InitMqtt", InitMqtt),
			new LuaMethod("Connection", Connection),
			new LuaMethod("Client_MqttMsgPublishReceived", Client_MqttMsgPublishReceived),
			new LuaMethod("Client_MqttMsgDisconnect", Client_MqttMsgDisconnect),
			new LuaMethod("SubscribeMqtt", SubscribeMqtt),
			new LuaMethod("PublicMsg", PublicMsg),
			new LuaMethod("CloseConnection", CloseConnection),
			new LuaMethod("New", _CreateZero_ZeroEngine_Base_ChatMqttAPI),
			new LuaMethod("GetClassType", GetClassType),
		};

		LuaField[] fields = new LuaField[]{
		};

		LuaScriptMgr.RegisterLib(L, "Zero.ZeroEngine.Base.ChatMqttAPI", typeof(Zero.ZeroEngine.Base.ChatMqttAPI), methods, fields, typeof(System.Object));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateZero_ZeroEngine_Base_ChatMqttAPI(IntPtr L) {
		int count = LuaDLL.lua_gettop(L);

		// New accepts no arguments, and any other count raises a Lua error.
		if (count == 0) {
			Zero.ZeroEngine.Base.ChatMqttAPI obj = new Zero.ZeroEngine.Base.ChatMqttAPI();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		LuaDLL.luaL_error(L, "invalid arguments to method: Zero.ZeroEngine.Base.ChatMqttAPI.New");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int InitMqtt(IntPtr L) {
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		// The number in slot 2 is truncated to int before it is passed on.
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 2);
		Zero.ZeroEngine.Base.ChatMqttAPI.InitMqtt(arg0,arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Connection(IntPtr L) {
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		LuaTypes funcType2 = LuaDLL.lua_type(L, 2);

		System.Action arg1 = null;

		// Any non-function value is read as a .NET System.Action object.
		if (funcType2 != LuaTypes.LUA_TFUNCTION)
		{
			 arg1 = (System.Action)LuaScriptMgr.GetNetObject(L, 2, typeof(System.Action));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 2);
			// Unlike the HTTP wrappers, this closure passes no arguments and uses func.Call, which
			// discards any value the Lua function returns.
			arg1 = () =>
			{
				func.Call();
			};
		}

		Zero.ZeroEngine.Base.ChatMqttAPI.Connection(arg0,arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Client_MqttMsgPublishReceived(IntPtr L) {
		// GetVarObject accepts any Lua value as the sender, while the event args must be the
		// specific MQTT publish type.
		System.Object arg0 = LuaScriptMgr.GetVarObject(L, 1);
		uPLibrary.Networking.M2Mqtt.Messages.MqttMsgPublishEventArgs arg1 = (uPLibrary.Networking.M2Mqtt.Messages.MqttMsgPublishEventArgs)LuaScriptMgr.GetNetObject(L, 2, typeof(uPLibrary.Networking.M2Mqtt.Messages.MqttMsgPublishEventArgs));
		Zero.ZeroEngine.Base.ChatMqttAPI.Client_MqttMsgPublishReceived(arg0,arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Client_MqttMsgDisconnect(IntPtr L) {
		System.Object arg0 = LuaScriptMgr.GetVarObject(L, 1);
		System.EventArgs arg1 = (System.EventArgs)LuaScriptMgr.GetNetObject(L, 2, typeof(System.EventArgs));
		Zero.ZeroEngine.Base.ChatMqttAPI.Client_MqttMsgDisconnect(arg0,arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SubscribeMqtt(IntPtr L) {
		// The topics arrive as a single string array in slot 1.
		string[] arg0 = LuaScriptMgr.GetArrayString(L, 1);
		Zero.ZeroEngine.Base.ChatMqttAPI.SubscribeMqtt(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PublicMsg(IntPtr L) {
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		string arg1 = LuaScriptMgr.GetLuaString(L, 2);
		Zero.ZeroEngine.Base.ChatMqttAPI.PublicMsg(arg0,arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CloseConnection(IntPtr L) {
		// No stack slots are read here, so arguments passed from Lua have no effect.
		Zero.ZeroEngine.Base.ChatMqttAPI.CloseConnection();
		return 0;
	}

	static Type classType = typeof(Zero.ZeroEngine.Base.ChatMqttAPI);
}
