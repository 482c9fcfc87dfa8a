/*
 * Exposes the class Base.Net.NetData to Lua scripts under the name "Base.Net.NetData", with a
 * one-argument constructor, two instance methods, a static Encode and two fields. Each callback
 * reads its arguments from the Lua stack by position, calls the matching C# member, pushes any
 * result and returns the number of values pushed. Instance methods take the object from slot 1, so
 * Lua calls them with colon syntax. Encode and IsShowNetLog are static and read no object.
 */
using System;
using LuaInterface;

public class Base_Net_NetDataWrap
{
	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("GetCMD", GetCMD),
			new LuaMethod("GetSerialize", GetSerialize),
			new LuaMethod("Encode", Encode),
			new LuaMethod("New", _CreateBase_Net_NetData),
			new LuaMethod("GetClassType", GetClassType),
		};

		// Field callbacks get the object in slot 1, and for writes they get the new value in slot
		// 3.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("_bodyBuffer", get__bodyBuffer, set__bodyBuffer),
			new LuaField("IsShowNetLog", get_IsShowNetLog, set_IsShowNetLog),
		};

		LuaScriptMgr.RegisterLib(L, "Base.Net.NetData", typeof(Base.Net.NetData), regs, fields, typeof(object));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateBase_Net_NetData(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// New accepts exactly one argument, a Lua array of numbers read as bytes; any other count,
		// including zero, raises a Lua error.
		if (count == 1)
		{
			byte[] arg0 = LuaScriptMgr.GetArrayNumber<byte>(L, 1);
			Base.Net.NetData obj = new Base.Net.NetData(arg0);
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: Base.Net.NetData.New");
		}

		return 0;
	}

	static Type classType = typeof(Base.Net.NetData);

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get__bodyBuffer(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Base.Net.NetData obj = (Base.Net.NetData)o;

		// A null here means slot 1 held no NetData. A table gets the unknown-member message, and
		// anything else, such as nil, gets the nil-index message.
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name _bodyBuffer");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index _bodyBuffer on a nil value");
			}
		}

		LuaScriptMgr.PushArray(L, obj._bodyBuffer);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_IsShowNetLog(IntPtr L)
	{
		LuaScriptMgr.Push(L, Base.Net.NetData.IsShowNetLog);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set__bodyBuffer(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Base.Net.NetData obj = (Base.Net.NetData)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name _bodyBuffer");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index _bodyBuffer on a nil value");
			}
		}

		// Slot 3 holds the assigned value because a Lua field write passes object, key and value
		// in that order.
		obj._bodyBuffer = LuaScriptMgr.GetArrayNumber<byte>(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_IsShowNetLog(IntPtr L)
	{
		// IsShowNetLog is static, so the write ignores slot 1 and changes the flag for every
		// NetData.
		Base.Net.NetData.IsShowNetLog = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetCMD(IntPtr L)
	{
		// GetNetObjectSelf takes the receiver from slot 1, which is why this method needs the
		// colon call form.
		Base.Net.NetData obj = (Base.Net.NetData)LuaScriptMgr.GetNetObjectSelf(L, 1, "Base.Net.NetData");
		string o = obj.GetCMD();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetSerialize(IntPtr L)
	{
		Base.Net.NetData obj = (Base.Net.NetData)LuaScriptMgr.GetNetObjectSelf(L, 1, "Base.Net.NetData");
		LuaStringBuffer o = obj.GetSerialize();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Encode(IntPtr L)
	{
		LuaStringBuffer arg0 = LuaScriptMgr.GetStringBuffer(L, 1);
		// The (byte) casts drop any fraction of the Lua number, so 7.9 becomes 7; values should
		// lie within 0 to 255.
		byte arg1 = (byte)LuaScriptMgr.GetNumber(L, 2);
		byte arg2 = (byte)LuaScriptMgr.GetNumber(L, 3);
		byte[] o = Base.Net.NetData.Encode(arg0, arg1, arg2);
		LuaScriptMgr.PushArray(L, o);
		return 1;
	}
}
