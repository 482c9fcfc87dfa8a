/*
 * Exposes KeyValuePair<int,int> to Lua under the name KeyValuePair_int_int. Register binds a
 * constructor, two ToString variants, a type getter and the Key and Value fields. Each callback
 * reads its arguments from the Lua stack at L, pushes one result and returns 1, the number of
 * values pushed.
 */
using System;
using LuaInterface;

public class KeyValuePair_int_intWrap
{
	public static void Register(System.IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("ToString", ToString),
			new LuaMethod("New", _CreateKeyValuePair_int_int),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__tostring", Lua_ToString),
		};

		LuaField[] fields = new LuaField[]
		{
			new LuaField("Key", get_Key, null),
			new LuaField("Value", get_Value, null),
		};

		LuaScriptMgr.RegisterLib(L, "KeyValuePair_int_int", typeof(System.Collections.Generic.KeyValuePair<int, int>), regs, fields, null);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateKeyValuePair_int_int(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// Two numbers build a pair; for example, New(3, 7) gives Key 3 and Value 7.
		if (count == 2)
		{
			int arg0 = (int)LuaScriptMgr.GetNumber(L, 1);
			int arg1 = (int)LuaScriptMgr.GetNumber(L, 2);
			System.Collections.Generic.KeyValuePair<int, int> obj = new System.Collections.Generic.KeyValuePair<int, int>(arg0, arg1);
			LuaScriptMgr.PushValue(L, obj);
			return 1;
		}
		else if (count == 0)
		{
			// With no arguments, New gives the default pair, with Key 0 and Value 0.
			LuaScriptMgr.PushValue(L, new System.Collections.Generic.KeyValuePair<int, int>());
			return 1;
		}
		// Any other argument count, such as one, raises a Lua error.
		LuaDLL.luaL_error(L, "invalid arguments to method: KeyValuePair<int,int>.New");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	static System.Type classType = typeof(System.Collections.Generic.KeyValuePair<int, int>);

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Key(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		LuaTypes types = LuaDLL.lua_type(L, 1);

		// A table with no wrapped object is reported as an unknown member, and any other value,
		// such as nil, as indexing a nil value.
		if (o == null)
		{
			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name Key");
			else
				LuaDLL.luaL_error(L, "attempt to index Key on a nil value");
		}

		// The cast assumes slot 1 holds a KeyValuePair<int,int>.
		System.Collections.Generic.KeyValuePair<int, int> obj = (System.Collections.Generic.KeyValuePair<int, int>)o;
		LuaScriptMgr.Push(L, obj.Key);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Value(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		LuaTypes types = LuaDLL.lua_type(L, 1);

		if (o == null)
		{
			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name Value");
			else
				LuaDLL.luaL_error(L, "attempt to index Value on a nil value");
		}

		System.Collections.Generic.KeyValuePair<int, int> obj = (System.Collections.Generic.KeyValuePair<int, int>)o;
		LuaScriptMgr.Push(L, obj.Value);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_ToString(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);

		// __tostring tolerates a missing object and pushes a fixed name instead.
		if (obj != null)
			LuaScriptMgr.Push(L, obj.ToString());
		else
			LuaScriptMgr.Push(L, "Table: KeyValuePair_int_int");

		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ToString(IntPtr L)
	{
		// Unlike __tostring, the ToString method reads its receiver through GetNetObjectSelf.
		System.Collections.Generic.KeyValuePair<int, int> obj = (System.Collections.Generic.KeyValuePair<int, int>)LuaScriptMgr.GetNetObjectSelf(L, 1, "KeyValuePair<int,int>");
		string str = obj.ToString();
		LuaScriptMgr.Push(L, str);
		return 1;
	}
}
