/*
 * Exposes KCPClient to Lua scripts through the LuaInterface binding layer. Register hands
 * LuaScriptMgr.RegisterLib a table of static callbacks and two property accessors under the Lua
 * name "KCPClient". Each callback reads its arguments from the Lua stack by position, calls the
 * matching KCPClient member, and returns how many values it pushed back. Instance methods expect
 * the client in stack slot 1, so Lua calls them with colon syntax. Lua functions given as
 * callbacks are wrapped in C# delegates that later call back into the same Lua state.
 */
using System;
using UnityEngine;
using LuaInterface;
using Base.Net;

public class KCPClientWrap
{
	public static void Register(IntPtr L)
	{
    LuaMethod[] regs1 = new LuaMethod[]
    {
		new LuaMethod("CreateKcpClient", CreateKcpClient),
		new LuaMethod("SetMsgCallback", SetMsgCallback),
		new LuaMethod("SetCloseEvent", SetCloseEvent),
		new LuaMethod("Connect", Connect),
		new LuaMethod("Close", Close),
		new LuaMethod("SendPacketData", SendPacketData),
		new LuaMethod("ReceiveData", ReceiveData),
		new LuaMethod("New", _CreateKCPClient),
		new LuaMethod("GetClassType", GetClassType),
    };

    // Fields map the Lua names IsClose and Connected to get and set callbacks, so Lua can read and
    // assign them like plain fields.
    LuaField[] fields = new LuaField[]
    {
		new LuaField("IsClose", get_IsClose, set_IsClose),
		new LuaField("Connected", get_Connected, set_Connected),
    };

    LuaScriptMgr.RegisterLib(L, "KCPClient", typeof(KCPClient), regs1, fields, typeof(object));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateKCPClient(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// New takes exactly one argument, the IMainLoop the client is built with; any other
		// argument count raises a Lua error instead of constructing.
		if (count == 1)
		{
			IMainLoop arg0 = (IMainLoop)LuaScriptMgr.GetNetObject(L, 1, typeof(IMainLoop));
			KCPClient obj = new KCPClient(arg0);
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: KCPClient.New");
		}

		return 0;
	}

	static Type classType = typeof(KCPClient);

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_IsClose(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		KCPClient obj = (KCPClient)o;

		// A missing object is reported by what slot 1 held: a table means the member name is
		// unknown, and anything else is treated as indexing nil.
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name IsClose");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index IsClose on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.IsClose);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Connected(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		KCPClient obj = (KCPClient)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name Connected");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index Connected on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.Connected);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_IsClose(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		KCPClient obj = (KCPClient)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name IsClose");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index IsClose on a nil value");
			}
		}

		// The new value is read from slot 3 because slot 2 holds the member name in this setter's
		// calling convention.
		obj.IsClose = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_Connected(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		KCPClient obj = (KCPClient)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name Connected");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index Connected on a nil value");
			}
		}

		obj.Connected = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CreateKcpClient(IntPtr L)
	{
		// This static factory takes no arguments, unlike New, and hands its result to Lua as a new
		// object.
		KCPClient o = KCPClient.CreateKcpClient();
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetMsgCallback(IntPtr L)
	{
		KCPClient obj = (KCPClient)LuaScriptMgr.GetNetObjectSelf(L, 1, "KCPClient");
		Base.Net.NetMsgCallback arg0 = null;
		LuaTypes types = LuaDLL.lua_type(L, 2);

		// A non-function argument is taken as an existing C# NetMsgCallback delegate already held
		// by Lua.
		if (types != LuaTypes.LUA_TFUNCTION)
		{
			arg0 = (Base.Net.NetMsgCallback)LuaScriptMgr.GetNetObject(L, 2, typeof(Base.Net.NetMsgCallback));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 2);
			// The wrapper captures L and func, pushes the message object as the only argument, and
			// runs the function in a protected call.
			arg0 = (param0) =>
			{
				int N_int = func.BeginPCall();
				LuaScriptMgr.PushObject(L, param0);
				func.PCall(N_int, 1);
				func.EndPCall(N_int);
			};
		}
		
		obj.SetMsgCallback(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetCloseEvent(IntPtr L)
	{
		KCPClient obj = (KCPClient)LuaScriptMgr.GetNetObjectSelf(L, 1, "KCPClient");
		System.Action arg0 = null;
		LuaTypes types = LuaDLL.lua_type(L, 2);

		if (types != LuaTypes.LUA_TFUNCTION)
		{
			arg0 = (System.Action)LuaScriptMgr.GetNetObject(L, 2, typeof(System.Action));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 2);
			// The close event calls the Lua function with no arguments.
			arg0 = () =>
			{
				func.Call();
			};
		}
		
		obj.SetCloseEvent(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Connect(IntPtr L)
	{
		KCPClient obj = (KCPClient)LuaScriptMgr.GetNetObjectSelf(L, 1, "KCPClient");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		// The port arrives as a Lua number and is truncated to int, so 8080.7 becomes 8080.
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 3);
		obj.Connect(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Close(IntPtr L)
	{
		KCPClient obj = (KCPClient)LuaScriptMgr.GetNetObjectSelf(L, 1, "KCPClient");
		obj.Close();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SendPacketData(IntPtr L)
	{
		KCPClient obj = (KCPClient)LuaScriptMgr.GetNetObjectSelf(L, 1, "KCPClient");
		LuaStringBuffer arg0 = LuaScriptMgr.GetStringBuffer(L, 2);
		// Both trailing numbers are cast to short, dropping any fraction, before being passed with
		// the buffer.
		short arg1 = (short)LuaScriptMgr.GetNumber(L, 3);
		short arg2 = (short)LuaScriptMgr.GetNumber(L, 4);
		obj.SendPacketData(arg0, arg1, arg2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReceiveData(IntPtr L)
	{
		KCPClient obj = (KCPClient)LuaScriptMgr.GetNetObjectSelf(L, 1, "KCPClient");
		// The payload must be a Lua array of numbers, which is converted element by element into a
		// byte array.
		byte[] arg0 = LuaScriptMgr.GetArrayNumber<byte>(L, 2);
		obj.ReceiveData(arg0);
		return 0;
	}
}
