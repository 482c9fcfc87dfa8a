/*
 * Exposes Downloader to Lua: a DownloadFile method, a New that always errors, GetClassType, a
 * read-write timeOutLimit field and a read-only instance field. The field accessors take the
 * target object from stack slot 1, and the setter reads the new value from slot 3. DownloadFile
 * picks an overload by argument count. It turns each Lua function argument into a C# delegate that
 * calls back into Lua, and pushes the returned IEnumerator back to the caller.
 */
using System;
using System.Collections;
using UnityEngine;

using LuaInterface;
using Plugins.Utils;

public class Plugins_Utils_DownloaderWrap
{
	private static Type classType = typeof(Downloader);

	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("DownloadFile", DownloadFile),
			new LuaMethod("New", _CreatePlugins_Utils_Downloader),
			new LuaMethod("GetClassType", GetClassType),
		};

		LuaField[] fields = new LuaField[]
		{
			new LuaField("timeOutLimit", get_timeOutLimit, set_timeOutLimit),
			new LuaField("instance", get_instance, null),
		};

		LuaScriptMgr.RegisterLib(L, "Plugins.Utils.Downloader", typeof(Downloader), regs, fields, typeof(object));
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int _CreatePlugins_Utils_Downloader(IntPtr L)
	{
		LuaDLL.luaL_error(L, "Plugins.Utils.Downloader class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_timeOutLimit(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		Downloader target = (Downloader)obj;

		// A null target means slot 1 holds no Downloader. A table there is reported as an unknown
		// member, and anything else as indexing nil. luaL_error raises a Lua error instead of
		// returning, so the push below never sees a null target.
		if (target == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name timeOutLimit");
			else
				LuaDLL.luaL_error(L, "attempt to index timeOutLimit on a nil value");
		}

		LuaScriptMgr.Push(L, target.timeOutLimit);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_instance(IntPtr L)
	{
		LuaScriptMgr.PushObject(L, Downloader.instance);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_timeOutLimit(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		Downloader target = (Downloader)obj;

		if (target == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name timeOutLimit");
			else
				LuaDLL.luaL_error(L, "attempt to index timeOutLimit on a nil value");
		}

		// The assigned value comes from slot 3 and is narrowed from the Lua number to float.
		target.timeOutLimit = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int DownloadFile(IntPtr L)
	{
		// Slot 1 is the Downloader itself, so a count of 6 means five method arguments and 8 means
		// seven. Any other count falls through to the error at the end.
		int count = LuaDLL.lua_gettop(L);

		if (count == 6)
		{
			Downloader obj = (Downloader)LuaScriptMgr.GetNetObjectSelf(L, 1, "Plugins.Utils.Downloader");
			string arg0 = LuaScriptMgr.GetLuaString(L, 2);
			bool arg1 = LuaScriptMgr.GetBoolean(L, 3);
			Action<UnityEngine.WWW> arg2 = null;
			LuaTypes funcType4 = LuaDLL.lua_type(L, 4);

			// A value that is not a Lua function is converted as an existing .NET delegate of the
			// matching type.
			if (funcType4 != LuaTypes.LUA_TFUNCTION)
			{
				 arg2 = (Action<UnityEngine.WWW>)LuaScriptMgr.GetNetObject(L, 4, typeof(Action<UnityEngine.WWW>));
			}
			else
			{
				// The Lua function is wrapped in a closure that captures L and func. On each call
				// it pushes the WWW object as the single argument and runs PCall, bracketed by
				// BeginPCall and EndPCall around the saved stack top.
				LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 4);
				arg2 = (param0) =>
				{
					int oldTop = func.BeginPCall();
					LuaScriptMgr.PushObject(L, param0);
					func.PCall(oldTop, 1);
					func.EndPCall(oldTop);
				};
			}

			Action<string,string> arg3 = null;
			LuaTypes funcType5 = LuaDLL.lua_type(L, 5);

			if (funcType5 != LuaTypes.LUA_TFUNCTION)
			{
				 arg3 = (Action<string,string>)LuaScriptMgr.GetNetObject(L, 5, typeof(Action<string,string>));
			}
			else
			{
				LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 5);
				// Both strings are pushed, so PCall is told there are 2 arguments.
				arg3 = (param0,param1) =>
				{
					int oldTop = func.BeginPCall();
					LuaScriptMgr.Push(L, param0);
					LuaScriptMgr.Push(L, param1);
					func.PCall(oldTop, 2);
					func.EndPCall(oldTop);
				};
			}

			Action<float> arg4 = null;
			LuaTypes funcType6 = LuaDLL.lua_type(L, 6);

			if (funcType6 != LuaTypes.LUA_TFUNCTION)
			{
				 arg4 = (Action<float>)LuaScriptMgr.GetNetObject(L, 6, typeof(Action<float>));
			}
			else
			{
				LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 6);
				// A single number is pushed, so PCall is told there is 1 argument.
				arg4 = (param0) =>
				{
					int oldTop = func.BeginPCall();
					LuaScriptMgr.Push(L, param0);
					func.PCall(oldTop, 1);
					func.EndPCall(oldTop);
				};
			}

			// The IEnumerator from DownloadFile is not iterated here. It is pushed to Lua as the
			// one result.
			IEnumerator o = obj.DownloadFile(arg0,arg1,arg2,arg3,arg4);
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else if (count == 8)
		{
			// Slots 1 to 6 are parsed exactly as in the six-argument form, and two trailing
			// numbers are added.
			Downloader obj = (Downloader)LuaScriptMgr.GetNetObjectSelf(L, 1, "Plugins.Utils.Downloader");
			string arg0 = LuaScriptMgr.GetLuaString(L, 2);
			bool arg1 = LuaScriptMgr.GetBoolean(L, 3);
			Action<UnityEngine.WWW> arg2 = null;
			LuaTypes funcType4 = LuaDLL.lua_type(L, 4);

			if (funcType4 != LuaTypes.LUA_TFUNCTION)
			{
				 arg2 = (Action<UnityEngine.WWW>)LuaScriptMgr.GetNetObject(L, 4, typeof(Action<UnityEngine.WWW>));
			}
			else
			{
				LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 4);
				arg2 = (param0) =>
				{
					int oldTop = func.BeginPCall();
					LuaScriptMgr.PushObject(L, param0);
					func.PCall(oldTop, 1);
					func.EndPCall(oldTop);
				};
			}

			Action<string,string> arg3 = null;
			LuaTypes funcType5 = LuaDLL.lua_type(L, 5);

			if (funcType5 != LuaTypes.LUA_TFUNCTION)
			{
				 arg3 = (Action<string,string>)LuaScriptMgr.GetNetObject(L, 5, typeof(Action<string,string>));
			}
			else
			{
				LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 5);
				arg3 = (param0,param1) =>
				{
					int oldTop = func.BeginPCall();
					LuaScriptMgr.Push(L, param0);
					LuaScriptMgr.Push(L, param1);
					func.PCall(oldTop, 2);
					func.EndPCall(oldTop);
				};
			}

			Action<float> arg4 = null;
			LuaTypes funcType6 = LuaDLL.lua_type(L, 6);

			if (funcType6 != LuaTypes.LUA_TFUNCTION)
			{
				 arg4 = (Action<float>)LuaScriptMgr.GetNetObject(L, 6, typeof(Action<float>));
			}
			else
			{
				LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 6);
				arg4 = (param0) =>
				{
					int oldTop = func.BeginPCall();
					LuaScriptMgr.Push(L, param0);
					func.PCall(oldTop, 1);
					func.EndPCall(oldTop);
				};
			}

			// Slot 7 is narrowed to float and slot 8 is truncated to int, so 2.9 becomes 2. These
			// feed the seven-parameter overload.
			float arg5 = (float)LuaScriptMgr.GetNumber(L, 7);
			int arg6 = (int)LuaScriptMgr.GetNumber(L, 8);
			IEnumerator o = obj.DownloadFile(arg0,arg1,arg2,arg3,arg4,arg5,arg6);
			LuaScriptMgr.Push(L, o);
			return 1;
		}

		LuaDLL.luaL_error(L, "invalid arguments to method: Plugins.Utils.Downloader.DownloadFile");
		return 0;
	}
}
