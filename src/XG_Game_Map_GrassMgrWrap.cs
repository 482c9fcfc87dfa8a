/*
 * Exposes the GrassMgr class to Lua scripts through the LuaInterface binding layer. Register
 * builds a method table and a field table and passes both to LuaScriptMgr.RegisterLib; after that,
 * Lua calls arrive at the static callbacks below. The method callbacks read the receiver, convert
 * the remaining stack slots into C# values, forward them to GrassMgr, and report how many results
 * they pushed. Instance field accessors first resolve the object and raise a Lua error when it is
 * absent, while static fields skip that check. Register must run on a Lua state before any of
 * these names can be used from its scripts.
 */
using System;
using LuaInterface;

/// <summary>
/// Lua binding for MELRAVO.Game.Map.GrassMgr. Each callback reads self from stack slot 1 and its
/// arguments from slot 2 upward, and returns the number of values it pushed back to Lua.
/// </summary>
public class XG_Game_Map_GrassMgrWrap {
	/// <summary>
	/// Until this runs on a state, Lua code in that state cannot see GrassMgr.
	/// </summary>
	public static void Register(IntPtr L) {
		// Each entry pairs a name visible to Lua with its callback; "New" maps to the constructor
		// wrapper rather than to a GrassMgr method.
		LuaMethod[] regs = new LuaMethod[]{
			new LuaMethod("Init", Init),
			new LuaMethod("CollectGrassZones", CollectGrassZones),
			new LuaMethod("AddGrass", AddGrass),
			new LuaMethod("RemoveGrass", RemoveGrass),
			new LuaMethod("ClearNoExistentGrassIDList", ClearNoExistentGrassIDList),
			new LuaMethod("GetGrass", GetGrass),
			new LuaMethod("ClearGrasses", ClearGrasses),
			new LuaMethod("RefreshGrass", RefreshGrass),
			new LuaMethod("SetGrassType", SetGrassType),
			new LuaMethod("CheckGrassesCanBeAte", CheckGrassesCanBeAte),
			new LuaMethod("ManualUpdate", ManualUpdate),
			new LuaMethod("New", _CreateXG_Game_Map_GrassMgr),
			new LuaMethod("GetClassType", GetClassType),
		};

		// GrassZonesRootName and Instance are static, grassDict is read-only, and only
		// dontDestroyGrass can be assigned from Lua.
		LuaField[] fields = new LuaField[]{
			new LuaField("GrassZonesRootName", get_GrassZonesRootName, null),
			new LuaField("dontDestroyGrass", get_dontDestroyGrass, set_dontDestroyGrass),
			new LuaField("Instance", get_Instance, null),
			new LuaField("grassDict", get_grassDict, null),
		};

		// Registers methods and fields under the Lua name "MELRAVO.Game.Map.GrassMgr" with object
		// as the base type. Fields with a null setter are read-only from Lua.
		LuaScriptMgr.RegisterLib(L, "MELRAVO.Game.Map.GrassMgr", typeof(MELRAVO.Game.Map.GrassMgr), regs, fields, typeof(object));
	}

	/// <summary>
	/// The attribute marks the method as callable from native code, which Mono AOT builds need in
	/// order to hand a static method to Lua as a C function.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateXG_Game_Map_GrassMgr(IntPtr L) {
		// The argument count decides the overload: GrassMgr.New() gives count 0 and builds an
		// object, while GrassMgr.New(x) gives 1 and raises an error.
		int count = LuaDLL.lua_gettop(L);

		if (count == 0) {
			MELRAVO.Game.Map.GrassMgr obj = new MELRAVO.Game.Map.GrassMgr();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		} else {
			// In the Lua C API, luaL_error unwinds the call and does not return normally, so the
			// trailing return 0 is reached only formally.
			LuaDLL.luaL_error(L, "invalid arguments to method: MELRAVO.Game.Map.GrassMgr.New");
		}

		return 0;
	}

	/// <summary>
	/// The type is cached once so that GetClassType can push it without calling typeof on each
	/// call.
	/// </summary>
	static Type classType = typeof(MELRAVO.Game.Map.GrassMgr);

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L) {
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_GrassZonesRootName(IntPtr L) {
		LuaScriptMgr.Push(L, MELRAVO.Game.Map.GrassMgr.GrassZonesRootName);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_dontDestroyGrass(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Map.GrassMgr obj = (MELRAVO.Game.Map.GrassMgr)o;

		// A null result is split into two messages: a table in slot 1 means a Lua-side object that
		// lacks this member, and any other value is treated as indexing nil.
		if (obj == null) {
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name dontDestroyGrass");
			else
				LuaDLL.luaL_error(L, "attempt to index dontDestroyGrass on a nil value");
		}

		// The list reference itself is pushed, so changes made from Lua go to the same list
		// instance.
		LuaScriptMgr.PushObject(L, obj.dontDestroyGrass);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Instance(IntPtr L) {
		LuaScriptMgr.PushObject(L, MELRAVO.Game.Map.GrassMgr.Instance);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_grassDict(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Map.GrassMgr obj = (MELRAVO.Game.Map.GrassMgr)o;

		if (obj == null) {
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name grassDict");
			else
				LuaDLL.luaL_error(L, "attempt to index grassDict on a nil value");
		}

		// The dictionary is pushed by reference, and Lua cannot replace it because the field has
		// no setter.
		LuaScriptMgr.PushObject(L, obj.grassDict);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_dontDestroyGrass(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Map.GrassMgr obj = (MELRAVO.Game.Map.GrassMgr)o;

		if (obj == null) {
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name dontDestroyGrass");
			else
				LuaDLL.luaL_error(L, "attempt to index dontDestroyGrass on a nil value");
		}
		// The new value is read from slot 3, and slot 2 is not read here.
		obj.dontDestroyGrass = (System.Collections.Generic.List<UnityEngine.GameObject>)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Collections.Generic.List<UnityEngine.GameObject>));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Init(IntPtr L) {
		MELRAVO.Game.Map.GrassMgr obj = (MELRAVO.Game.Map.GrassMgr)LuaScriptMgr.GetNetObjectSelf(L, 1, "MELRAVO.Game.Map.GrassMgr");
		obj.Init();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CollectGrassZones(IntPtr L) {
		MELRAVO.Game.Map.GrassMgr obj = (MELRAVO.Game.Map.GrassMgr)LuaScriptMgr.GetNetObjectSelf(L, 1, "MELRAVO.Game.Map.GrassMgr");
		UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.GameObject));
		obj.CollectGrassZones(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AddGrass(IntPtr L) {
		MELRAVO.Game.Map.GrassMgr obj = (MELRAVO.Game.Map.GrassMgr)LuaScriptMgr.GetNetObjectSelf(L, 1, "MELRAVO.Game.Map.GrassMgr");
		// GetNumber yields a double, and the int cast truncates toward zero: a Lua value of 3.7
		// arrives as 3 and -3.7 as -3.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		UnityEngine.Vector3 arg1 = LuaScriptMgr.GetVector3(L, 3);
		// Both of these numbers are narrowed from double to float, so they lose precision beyond
		// about seven significant digits.
		float arg2 = (float)LuaScriptMgr.GetNumber(L, 4);
		float arg3 = (float)LuaScriptMgr.GetNumber(L, 5);
		int arg4 = (int)LuaScriptMgr.GetNumber(L, 6);
		obj.AddGrass(arg0, arg1, arg2, arg3, arg4);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RemoveGrass(IntPtr L) {
		MELRAVO.Game.Map.GrassMgr obj = (MELRAVO.Game.Map.GrassMgr)LuaScriptMgr.GetNetObjectSelf(L, 1, "MELRAVO.Game.Map.GrassMgr");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		obj.RemoveGrass(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ClearNoExistentGrassIDList(IntPtr L) {
		MELRAVO.Game.Map.GrassMgr obj = (MELRAVO.Game.Map.GrassMgr)LuaScriptMgr.GetNetObjectSelf(L, 1, "MELRAVO.Game.Map.GrassMgr");
		obj.ClearNoExistentGrassIDList();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetGrass(IntPtr L) {
		MELRAVO.Game.Map.GrassMgr obj = (MELRAVO.Game.Map.GrassMgr)LuaScriptMgr.GetNetObjectSelf(L, 1, "MELRAVO.Game.Map.GrassMgr");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		MELRAVO.Game.Map.Grass o = obj.GetGrass(arg0);
		// Exactly one value is pushed, so a Lua caller always receives a single result from
		// GetGrass.
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ClearGrasses(IntPtr L) {
		MELRAVO.Game.Map.GrassMgr obj = (MELRAVO.Game.Map.GrassMgr)LuaScriptMgr.GetNetObjectSelf(L, 1, "MELRAVO.Game.Map.GrassMgr");
		obj.ClearGrasses();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RefreshGrass(IntPtr L) {
		MELRAVO.Game.Map.GrassMgr obj = (MELRAVO.Game.Map.GrassMgr)LuaScriptMgr.GetNetObjectSelf(L, 1, "MELRAVO.Game.Map.GrassMgr");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		UnityEngine.Vector3 arg1 = LuaScriptMgr.GetVector3(L, 3);
		float arg2 = (float)LuaScriptMgr.GetNumber(L, 4);
		obj.RefreshGrass(arg0, arg1, arg2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetGrassType(IntPtr L) {
		MELRAVO.Game.Map.GrassMgr obj = (MELRAVO.Game.Map.GrassMgr)LuaScriptMgr.GetNetObjectSelf(L, 1, "MELRAVO.Game.Map.GrassMgr");
		// The enum is read with GetNetObject as a wrapped .NET value, unlike the int arguments
		// elsewhere, which come from GetNumber.
		MELRAVO.Game.Map.Grass.GrassType arg0 = (MELRAVO.Game.Map.Grass.GrassType)LuaScriptMgr.GetNetObject(L, 2, typeof(MELRAVO.Game.Map.Grass.GrassType));
		obj.SetGrassType(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CheckGrassesCanBeAte(IntPtr L) {
		MELRAVO.Game.Map.GrassMgr obj = (MELRAVO.Game.Map.GrassMgr)LuaScriptMgr.GetNetObjectSelf(L, 1, "MELRAVO.Game.Map.GrassMgr");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		obj.CheckGrassesCanBeAte(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ManualUpdate(IntPtr L) {
		MELRAVO.Game.Map.GrassMgr obj = (MELRAVO.Game.Map.GrassMgr)LuaScriptMgr.GetNetObjectSelf(L, 1, "MELRAVO.Game.Map.GrassMgr");
		// The single numeric argument is narrowed to float before it is forwarded, and nothing is
		// returned to Lua.
		float arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
		obj.ManualUpdate(arg0);
		return 0;
	}
}
