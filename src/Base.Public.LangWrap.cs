/*
 * Binds the static methods of Base.Public.Lang to Lua under "Base.Public.Lang". Each callback
 * reads its arguments by stack position, forwards them to the matching Lang method and pushes back
 * any string result. Init takes one string, GetWord maps one string to another, l takes nine
 * strings and fixParam takes a string plus a .NET list of strings. No fields are exposed.
 */
using System;
using LuaInterface;

public class Base_Public_LangWrap
{
	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("Init", Init),
			new LuaMethod("GetWord", GetWord),
			new LuaMethod("l", l),
			new LuaMethod("fixParam", fixParam),
			new LuaMethod("New", _CreateBase_Public_Lang),
			new LuaMethod("GetClassType", GetClassType),
		};

		// An empty array registers no fields for this class.
		LuaField[] fields = new LuaField[0];
		LuaScriptMgr.RegisterLib(L, "Base.Public.Lang", typeof(Base.Public.Lang), regs, fields, typeof(object));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateBase_Public_Lang(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// Only the zero-argument constructor is exposed; any argument raises a Lua error.
		if (count == 0)
		{
			Base.Public.Lang obj = new Base.Public.Lang();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: Base.Public.Lang.New");
		}

		return 0;
	}

	static Type classType = typeof(Base.Public.Lang);

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Init(IntPtr L)
	{
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		Base.Public.Lang.Init(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetWord(IntPtr L)
	{
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		string o = Base.Public.Lang.GetWord(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int l(IntPtr L)
	{
		// All nine slots are read and forwarded in order, whatever number of arguments Lua
		// supplied; slot 1 becomes the first parameter of l.
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		string arg1 = LuaScriptMgr.GetLuaString(L, 2);
		string arg2 = LuaScriptMgr.GetLuaString(L, 3);
		string arg3 = LuaScriptMgr.GetLuaString(L, 4);
		string arg4 = LuaScriptMgr.GetLuaString(L, 5);
		string arg5 = LuaScriptMgr.GetLuaString(L, 6);
		string arg6 = LuaScriptMgr.GetLuaString(L, 7);
		string arg7 = LuaScriptMgr.GetLuaString(L, 8);
		string arg8 = LuaScriptMgr.GetLuaString(L, 9);
		string o = Base.Public.Lang.l(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int fixParam(IntPtr L)
	{
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		// Slot 2 must hold a .NET List<string> object, which is fetched with GetNetObject and
		// cast.
		System.Collections.Generic.List<string> arg1 = (System.Collections.Generic.List<string>)LuaScriptMgr.GetNetObject(L, 2, typeof(System.Collections.Generic.List<string>));
		string o = Base.Public.Lang.fixParam(arg0, arg1);
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
