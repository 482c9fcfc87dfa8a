/*
 * Exposes the UniWebViewTransitionEdge enum to Lua: Register installs a library table whose
 * entries push one named value each, plus an integer-to-enum converter. Each callback leaves its
 * result on the Lua stack and returns 1, the count of values pushed.
 */
using LuaInterface;
using System;

public class UniWebViewTransitionEdgeWrap {
	/// <summary>
	/// The string names are the keys Lua code uses to reach each getter in the table.
	/// </summary>
	static LuaMethod[] enums = new LuaMethod[] {
		new LuaMethod("None", GetNone),
		new LuaMethod("Top", GetTop),
		new LuaMethod("Left", GetLeft),
		new LuaMethod("Bottom", GetBottom),
		new LuaMethod("Right", GetRight),
		new LuaMethod("IntToEnum", IntToEnum),
	};

	public static void Register(IntPtr L) {
		LuaScriptMgr.RegisterLib(L, "UniWebViewTransitionEdge", typeof(UniWebViewTransitionEdge), enums);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetNone(IntPtr L) {
		LuaScriptMgr.Push(L, UniWebViewTransitionEdge.None);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetTop(IntPtr L) {
		LuaScriptMgr.Push(L, UniWebViewTransitionEdge.Top);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetLeft(IntPtr L) {
		LuaScriptMgr.Push(L, UniWebViewTransitionEdge.Left);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetBottom(IntPtr L) {
		LuaScriptMgr.Push(L, UniWebViewTransitionEdge.Bottom);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetRight(IntPtr L) {
		LuaScriptMgr.Push(L, UniWebViewTransitionEdge.Right);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L) {
		// lua_tonumber yields a double, and the cast truncates toward zero, so 2.9 becomes 2; a
		// non-numeric argument reads as 0.
		int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
		// C# enum casts keep any integer, so 99 yields a value with no named member.
		var o = (UniWebViewTransitionEdge)arg0;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
