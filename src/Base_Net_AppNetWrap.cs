/*
 * Exposes the static networking API of Base.Net.AppNet to Lua under the name Base.Net.AppNet.
 * Register pairs each Lua name with a callback that forwards to a static AppNet method or reads or
 * writes a static AppNet field. No instance is involved, so method arguments start at stack index
 * 1 and Lua calls these with dot syntax. Field getters push the current static value. Setters read
 * the new value from index 3, after the table and key that Lua passes on assignment. initSocket is
 * the one callback that turns a Lua function into a C# delegate, letting AppNet call back into Lua
 * with a status value.
 */
using System;
using LuaInterface;

public class Base_Net_AppNetWrap
{
	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("genUnique", genUnique),
			new LuaMethod("initNet", initNet),
			new LuaMethod("initSocket", initSocket),
			new LuaMethod("connect", connect),
			new LuaMethod("connectUDP", connectUDP),
			new LuaMethod("reConnect", reConnect),
			new LuaMethod("update", update),
			new LuaMethod("close", close),
			new LuaMethod("closeUDP", closeUDP),
			new LuaMethod("errorClose", errorClose),
			new LuaMethod("timeoutClose", timeoutClose),
			new LuaMethod("sendLua", sendLua),
			new LuaMethod("sendLuaByUDP", sendLuaByUDP),
			new LuaMethod("receiveNetMsg", receiveNetMsg),
			new LuaMethod("receiveNetMsgUDP", receiveNetMsgUDP),
			new LuaMethod("isConnected", isConnected),
			new LuaMethod("Reset", Reset),
			new LuaMethod("New", _CreateBase_Net_AppNet),
			new LuaMethod("GetClassType", GetClassType),
		};

		// ip, port and gameNet have null setters and are read-only from Lua; the counters, ipAddr
		// and Check_link_fail can be overwritten, for example set back to 0.
		LuaField[] fields = new LuaField[]
		{
            new LuaField("receiveBytes", get_receiveBytes, set_receiveBytes),
            new LuaField("receivePackNum", get_receivePackNum, set_receivePackNum),
            new LuaField("sendBytes", get_sendBytes, set_sendBytes),
            new LuaField("sendPackNum", get_sendPackNum, set_sendPackNum),
            new LuaField("receiveUDPByte", get_receiveUDPByte, set_receiveUDPByte),
            new LuaField("receiveUDPNum", get_receiveUDPNum, set_receiveUDPNum),
            new LuaField("ip", get_ip, null),
            new LuaField("ipAddr", get_ipAddr, set_ipAddr),
            new LuaField("port", get_port, null),
            new LuaField("gameNet", get_gameNet, null),
            new LuaField("Check_link_fail", get_Check_link_fail, set_Check_link_fail),
		};

		LuaScriptMgr.RegisterLib(L, "Base.Net.AppNet", typeof(Base.Net.AppNet), regs, fields, typeof(System.Object));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateBase_Net_AppNet(IntPtr L)
	{
		// Only a call with no arguments constructs an AppNet; any argument leads to the Lua error
		// below.
		int count = LuaDLL.lua_gettop(L);

		if (count == 0)
		{
			Base.Net.AppNet obj = new Base.Net.AppNet();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		
		LuaDLL.luaL_error(L, "invalid arguments to method: Base.Net.AppNet.New");
		return 0;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_receiveBytes(IntPtr L)
	{
		// Getters need no object check because they read static fields; the value is pushed
		// without inspecting the stack.
		LuaScriptMgr.Push(L, Base.Net.AppNet.receiveBytes);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_receivePackNum(IntPtr L)
	{
		LuaScriptMgr.Push(L, Base.Net.AppNet.receivePackNum);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_sendBytes(IntPtr L)
	{
		LuaScriptMgr.Push(L, Base.Net.AppNet.sendBytes);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_sendPackNum(IntPtr L)
	{
		LuaScriptMgr.Push(L, Base.Net.AppNet.sendPackNum);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_receiveUDPByte(IntPtr L)
	{
		LuaScriptMgr.Push(L, Base.Net.AppNet.receiveUDPByte);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_receiveUDPNum(IntPtr L)
	{
		LuaScriptMgr.Push(L, Base.Net.AppNet.receiveUDPNum);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ip(IntPtr L)
	{
		LuaScriptMgr.Push(L, Base.Net.AppNet.ip);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ipAddr(IntPtr L)
	{
		LuaScriptMgr.Push(L, Base.Net.AppNet.ipAddr);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_port(IntPtr L)
	{
		LuaScriptMgr.Push(L, Base.Net.AppNet.port);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_gameNet(IntPtr L)
	{
		// gameNet is pushed as an object through PushObject rather than through a typed Push
		// overload.
		LuaScriptMgr.PushObject(L, Base.Net.AppNet.gameNet);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Check_link_fail(IntPtr L)
	{
		LuaScriptMgr.Push(L, Base.Net.AppNet.Check_link_fail);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_receiveBytes(IntPtr L)
	{
		// Truncates the Lua number to Int32, so assigning 10.8 stores 10; the other counter
		// setters convert the same way.
		Base.Net.AppNet.receiveBytes = (System.Int32)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_receivePackNum(IntPtr L)
	{
		Base.Net.AppNet.receivePackNum = (System.Int32)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_sendBytes(IntPtr L)
	{
		Base.Net.AppNet.sendBytes = (System.Int32)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_sendPackNum(IntPtr L)
	{
		Base.Net.AppNet.sendPackNum = (System.Int32)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_receiveUDPByte(IntPtr L)
	{
		Base.Net.AppNet.receiveUDPByte = (System.Int32)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_receiveUDPNum(IntPtr L)
	{
		Base.Net.AppNet.receiveUDPNum = (System.Int32)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_ipAddr(IntPtr L)
	{
		Base.Net.AppNet.ipAddr = LuaScriptMgr.GetString(L, 3);
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_Check_link_fail(IntPtr L)
	{
		Base.Net.AppNet.Check_link_fail = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int genUnique(IntPtr L)
	{
		System.Int32 o = Base.Net.AppNet.genUnique();
		LuaScriptMgr.Push(L, o);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int initNet(IntPtr L)
	{
		Base.Net.AppNet.initNet();
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int initSocket(IntPtr L)
	{
		Base.Net.NetStatusCallback arg0 = null;
		// initSocket accepts either a Lua function or a value convertible to NetStatusCallback,
		// and the Lua type at index 1 decides which conversion runs.
		LuaTypes funcType = LuaDLL.lua_type(L, 1);

		if (funcType != LuaTypes.LUA_TFUNCTION)
		{
			 // Non-function values, such as a delegate object created on the C# side, are
			 // converted by GetNetObject.
			 arg0 = (Base.Net.NetStatusCallback)LuaScriptMgr.GetNetObject(L, 1, typeof(Base.Net.NetStatusCallback));
		}
		else
		{
			// The closure captures both the Lua function and L, so when AppNet later invokes the
			// delegate, the call runs on this same Lua state.
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 1);
			arg0 = (param0) => 
			{
				// BeginPCall records the stack top and the status value is pushed. PCall calls the
				// function with that one argument, and EndPCall restores the stack from top, so
				// repeated callbacks leave nothing behind.
				int top = func.BeginPCall();
				LuaScriptMgr.Push(L, param0);
				func.PCall(top, 1);
				func.EndPCall(top);
			};
		}
		Base.Net.AppNet.initSocket(arg0);
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int connect(IntPtr L)
	{
		// The host string is at index 1 and the port at index 2, truncated to int; connectUDP
		// reads the same pair.
		System.String arg0 = LuaScriptMgr.GetLuaString(L, 1);
		System.Int32 arg1 = (int)LuaScriptMgr.GetNumber(L, 2);
		Base.Net.AppNet.connect(arg0, arg1);
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int connectUDP(IntPtr L)
	{
		System.String arg0 = LuaScriptMgr.GetLuaString(L, 1);
		System.Int32 arg1 = (int)LuaScriptMgr.GetNumber(L, 2);
		Base.Net.AppNet.connectUDP(arg0, arg1);
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int reConnect(IntPtr L)
	{
		Base.Net.AppNet.reConnect();
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int update(IntPtr L)
	{
		Base.Net.AppNet.update();
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int close(IntPtr L)
	{
		Base.Net.AppNet.close();
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int closeUDP(IntPtr L)
	{
		Base.Net.AppNet.closeUDP();
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int errorClose(IntPtr L)
	{
		Base.Net.AppNet.errorClose();
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int timeoutClose(IntPtr L)
	{
		Base.Net.AppNet.timeoutClose();
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int sendLua(IntPtr L)
	{
		// GetStringBuffer reads index 1 into a LuaStringBuffer. The next two Int16 arguments come
		// from truncated Lua numbers, so 5.9 becomes 5. sendLuaByUDP converts its arguments the
		// same way.
		LuaStringBuffer arg0 = LuaScriptMgr.GetStringBuffer(L, 1);
		System.Int16 arg1 = (short)LuaScriptMgr.GetNumber(L, 2);
		System.Int16 arg2 = (short)LuaScriptMgr.GetNumber(L, 3);
		Base.Net.AppNet.sendLua(arg0, arg1, arg2);
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int sendLuaByUDP(IntPtr L)
	{
		LuaStringBuffer arg0 = LuaScriptMgr.GetStringBuffer(L, 1);
		System.Int16 arg1 = (short)LuaScriptMgr.GetNumber(L, 2);
		System.Int16 arg2 = (short)LuaScriptMgr.GetNumber(L, 3);
		Base.Net.AppNet.sendLuaByUDP(arg0, arg1, arg2);
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int receiveNetMsg(IntPtr L)
	{
		// GetNetObject converts index 1 to a NetData object before AppNet handles it;
		// receiveNetMsgUDP does the same.
		Base.Net.NetData arg0 = (Base.Net.NetData)LuaScriptMgr.GetNetObject(L, 1, typeof(Base.Net.NetData));
		Base.Net.AppNet.receiveNetMsg(arg0);
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int receiveNetMsgUDP(IntPtr L)
	{
		Base.Net.NetData arg0 = (Base.Net.NetData)LuaScriptMgr.GetNetObject(L, 1, typeof(Base.Net.NetData));
		Base.Net.AppNet.receiveNetMsgUDP(arg0);
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int isConnected(IntPtr L)
	{
		// The Boolean is pushed as the single result, so Lua sees true or false.
		System.Boolean o = Base.Net.AppNet.isConnected();
		LuaScriptMgr.Push(L, o);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Reset(IntPtr L)
	{
		Base.Net.AppNet.Reset();
		return 0;
	}
    /// <summary>
    /// The type returned by GetClassType.
    /// </summary>
    static Type classType = typeof(Base.Net.AppNet);
}
