/*
 * Exposes the LoadPriority enum to Lua as a library of named entries. Each entry is a getter that
 * pushes one enum value, and IntToEnum converts a Lua number back into the enum. The enums table
 * is a static field, so it is already built by the time Register passes it to RegisterLib.
 */
using System;
using LuaInterface;

public class Zero_ZeroEngine_Base_LoadPriorityWrap {
	public static void Register(IntPtr L) {
		LuaScriptMgr.RegisterLib(L, "Zero.ZeroEngine.Base.LoadPriority", typeof(Zero.ZeroEngine.Base.LoadPriority), enums);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetHigh(IntPtr L) {
		LuaScriptMgr.Push(L, Zero.ZeroEngine.Base.LoadPriority.High);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetNormal(IntPtr L) {
		LuaScriptMgr.Push(L, Zero.ZeroEngine.Base.LoadPriority.Normal);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetLow(IntPtr L) {
		LuaScriptMgr.Push(L, Zero.ZeroEngine.Base.LoadPriority.Low);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetBeginIdx(IntPtr L) {
		// BeginIdx pushes LoadPriority.High, so from Lua it compares equal to High.
		LuaScriptMgr.Push(L, Zero.ZeroEngine.Base.LoadPriority.High);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetTotalNum(IntPtr L) {
		LuaScriptMgr.Push(L, Zero.ZeroEngine.Base.LoadPriority.TotalNum);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L) {
		// lua_tonumber yields a double, which is truncated to int before the enum cast. For
		// example, 1.8 becomes 1.
		int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
		Zero.ZeroEngine.Base.LoadPriority o = (Zero.ZeroEngine.Base.LoadPriority)arg0;
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	/// <summary>
	/// The names in this table become the Lua keys. Each key maps to the getter listed beside it
	/// rather than to the raw enum value.
	/// </summary>
	static LuaMethod[] enums = new LuaMethod[]{
		new LuaMethod("High", GetHigh),
		new LuaMethod("Normal", GetNormal),
		new LuaMethod("Low", GetLow),
		new LuaMethod("BeginIdx", GetBeginIdx),
		new LuaMethod("TotalNum", GetTotalNum),
		new LuaMethod("IntToEnum", IntToEnum),
	};
}
