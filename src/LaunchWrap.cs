/*
 * Exposes the Launch type to Lua as a library named "Launch". Register builds tables of method
 * callbacks and field accessors and passes them to LuaScriptMgr.RegisterLib. Each callback reads
 * its inputs from the Lua stack at L, calls into Launch, pushes any result, and returns how many
 * values it pushed.
 */
using System;
using LuaInterface;

public class LaunchWrap {
	public static void Register(System.IntPtr L) {
		LuaMethod[] regs = new LuaMethod[]{
			new LuaMethod("QuitGame", QuitGame),
			new LuaMethod("isConnected", isConnected),
			new LuaMethod("NetStart", NetStart),
			new LuaMethod("Update", Update),
			new LuaMethod("New", _CreateLaunch),
			new LuaMethod("GetClassType", GetClassType),
		};

		LuaField[] fields = new LuaField[]{
			new LuaField("isInGame", get_isInGame, set_isInGame),
			new LuaField("isNetAlreadyClose", get_isNetAlreadyClose, null),
		};

		LuaScriptMgr.RegisterLib(L, "Launch", typeof(Launch), regs, fields, typeof(object));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateLaunch(System.IntPtr L) {
		int count = LuaDLL.lua_gettop(L);

		// Launch.New accepts no arguments; passing any raises a Lua error instead of constructing
		// an object.
		if (count == 0) {
			Launch obj = new Launch();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else {
			LuaDLL.luaL_error(L, "invalid arguments to method: Launch.New");
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(System.IntPtr L) {
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_isInGame(System.IntPtr L) {
		LuaScriptMgr.Push(L, Launch.isInGame);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_isNetAlreadyClose(System.IntPtr L) {
		LuaScriptMgr.Push(L, Launch.isNetAlreadyClose);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_isInGame(System.IntPtr L) {
		// The new value is taken from stack slot 3, not slot 1.
		Launch.isInGame = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int QuitGame(System.IntPtr L) {
		Launch.QuitGame();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int isConnected(System.IntPtr L) {
		bool o = Launch.isConnected();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int NetStart(System.IntPtr L) {
		// Slot 1 must hold the Launch instance, so Lua calls this with colon syntax, as in
		// obj:NetStart().
		Launch obj = (Launch)LuaScriptMgr.GetNetObjectSelf(L, 1, "Launch");
		obj.NetStart();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Update(System.IntPtr L) {
		Launch obj = (Launch)LuaScriptMgr.GetNetObjectSelf(L, 1, "Launch");
		obj.Update();
		return 0;
	}
	/// <summary>
	/// GetClassType pushes this Type to Lua.
	/// </summary>
	static Type classType = typeof(Launch);
}
