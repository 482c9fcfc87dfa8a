/*
 * Exposes Dictionary<int,int>.Enumerator to Lua as Enumerator_int_int, with MoveNext, Dispose and
 * a read-only Current. Because the enumerator is a struct, methods that change its state unbox a
 * copy, act on it and write it back to slot 1 with SetValueObject.
 */
using System;
using LuaInterface;

public class Enumerator_int_intWrap
{
	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("MoveNext", MoveNext),
			new LuaMethod("Dispose", Dispose),
			new LuaMethod("New", _CreateEnumerator_int_int),
			new LuaMethod("GetClassType", GetClassType),
		};

		LuaField[] fields = new LuaField[]
		{
			new LuaField("Current", get_Current, null),
		};

		LuaScriptMgr.RegisterLib(L, "Enumerator_int_int", typeof(System.Collections.Generic.Dictionary<int, int>.Enumerator), regs, fields, null);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateEnumerator_int_int(IntPtr L)
	{
		// New pushes a default enumerator boxed as IEnumerator; that enumerator is not tied to any
		// dictionary.
		LuaScriptMgr.Push(L, (System.Collections.IEnumerator)new System.Collections.Generic.Dictionary<int, int>.Enumerator());
		return 1;
	}

	static Type classType = typeof(System.Collections.Generic.Dictionary<int, int>.Enumerator);

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Current(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);

		if (o == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name Current");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index Current on a nil value");
			}
		}

		// This unboxed copy is only read, so Current needs no write-back; the current
		// KeyValuePair<int,int> is pushed through PushValue.
		System.Collections.Generic.Dictionary<int, int>.Enumerator obj = (System.Collections.Generic.Dictionary<int, int>.Enumerator)o;
		LuaScriptMgr.PushValue(L, obj.Current);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int MoveNext(IntPtr L)
	{
		System.Collections.Generic.Dictionary<int, int>.Enumerator obj = (System.Collections.Generic.Dictionary<int, int>.Enumerator)LuaScriptMgr.GetNetObjectSelf(L, 1, "Dictionary<int,int>.Enumerator");
		bool o = obj.MoveNext();
		// The struct was unboxed into a copy: write the advanced copy back, as Dispose does.
		LuaScriptMgr.SetValueObject(L, 1, obj);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Dispose(IntPtr L)
	{
		System.Collections.Generic.Dictionary<int, int>.Enumerator obj = (System.Collections.Generic.Dictionary<int, int>.Enumerator)LuaScriptMgr.GetNetObjectSelf(L, 1, "Dictionary<int,int>.Enumerator");
		obj.Dispose();
		// Writes the disposed copy back, so the boxed value in slot 1 reflects the Dispose call.
		LuaScriptMgr.SetValueObject(L, 1, obj);
		return 0;
	}
}
