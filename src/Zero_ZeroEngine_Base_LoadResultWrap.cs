/*
 * Exposes LoadResult to Lua through a two-argument constructor and two read-write fields, item and
 * param. Each field accessor reads the target object from stack slot 1, and each setter reads the
 * new value from slot 3. When slot 1 yields no object, the accessor raises a Lua error. The error
 * text depends on whether slot 1 held a table or some other value.
 */
using System;
using LuaInterface;

public class Zero_ZeroEngine_Base_LoadResultWrap {
	public static void Register(IntPtr L) {
		LuaMethod[] methods = new LuaMethod[]{
			new LuaMethod("New", _CreateZero_ZeroEngine_Base_LoadResult),
			new LuaMethod("GetClassType", GetClassType),
		};

		LuaField[] fields = new LuaField[]{
			new LuaField("item", get_item, set_item),
			new LuaField("param", get_param, set_param),
		};

		LuaScriptMgr.RegisterLib(L, "Zero.ZeroEngine.Base.LoadResult", typeof(Zero.ZeroEngine.Base.LoadResult), methods, fields, typeof(System.Object));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateZero_ZeroEngine_Base_LoadResult(IntPtr L) {
		int count = LuaDLL.lua_gettop(L);

		// New requires exactly two arguments: a ResItem, then a value of any type for param.
		if (count == 2) {
			Zero.ZeroEngine.Base.ResItem arg0 = (Zero.ZeroEngine.Base.ResItem)LuaScriptMgr.GetNetObject(L, 1, typeof(Zero.ZeroEngine.Base.ResItem));
			// GetVarObject takes any Lua value here, so param can be a number, a string or a .NET
			// object.
			System.Object arg1 = LuaScriptMgr.GetVarObject(L, 2);
			Zero.ZeroEngine.Base.LoadResult obj = new Zero.ZeroEngine.Base.LoadResult(arg0,arg1);
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		LuaDLL.luaL_error(L, "invalid arguments to method: Zero.ZeroEngine.Base.LoadResult.New");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_item(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Zero.ZeroEngine.Base.LoadResult obj = (Zero.ZeroEngine.Base.LoadResult)o;

		// A null object would make the member access below fail, so the Lua error is raised first.
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			// A table in slot 1 means the name was looked up on a plain Lua table, so the message
			// reports an unknown member rather than a nil value.
			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name item");
			else
				LuaDLL.luaL_error(L, "attempt to index item on a nil value");
		}

		// item is a .NET object and is pushed with PushObject.
		LuaScriptMgr.PushObject(L, obj.item);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_param(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Zero.ZeroEngine.Base.LoadResult obj = (Zero.ZeroEngine.Base.LoadResult)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name param");
			else
				LuaDLL.luaL_error(L, "attempt to index param on a nil value");
		}

		// param is typed object and may hold a plain value, so it goes through PushVarObject
		// instead of PushObject.
		LuaScriptMgr.PushVarObject(L, obj.param);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_item(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Zero.ZeroEngine.Base.LoadResult obj = (Zero.ZeroEngine.Base.LoadResult)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name item");
			else
				LuaDLL.luaL_error(L, "attempt to index item on a nil value");
		}

		// The value in slot 3 must convert to a ResItem.
		obj.item = (Zero.ZeroEngine.Base.ResItem)LuaScriptMgr.GetNetObject(L, 3, typeof(Zero.ZeroEngine.Base.ResItem));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_param(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Zero.ZeroEngine.Base.LoadResult obj = (Zero.ZeroEngine.Base.LoadResult)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name param");
			else
				LuaDLL.luaL_error(L, "attempt to index param on a nil value");
		}

		// Any Lua value is accepted and stored as an object, which matches how the constructor
		// reads param.
		obj.param = LuaScriptMgr.GetVarObject(L, 3);
		return 0;
	}

	/// <summary>
	/// This is cached once and pushed unchanged on every GetClassType call.
	/// </summary>
	static Type classType = typeof(Zero.ZeroEngine.Base.LoadResult);
}
