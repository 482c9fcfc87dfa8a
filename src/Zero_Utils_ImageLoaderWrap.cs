/*
 * Exposes Zero.Utils.ImageLoader to Lua. New builds a loader from two numbers, the instance
 * methods take the loader at slot 1 and use colon syntax, and ReadFile is static and takes its
 * path at slot 1. No fields are exposed, but RegisterLib is still given an empty field array.
 */
using System;
using LuaInterface;

public class Zero_Utils_ImageLoaderWrap
{
	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("SetMaxCacheCount", SetMaxCacheCount),
			new LuaMethod("ClearCache", ClearCache),
			new LuaMethod("LoadImage", LoadImage),
			new LuaMethod("ReadFile", ReadFile),
			new LuaMethod("New", _CreateZero_Utils_ImageLoader),
			new LuaMethod("GetClassType", GetClassType),
		};

		LuaField[] fields = new LuaField[]
		{
		};

		LuaScriptMgr.RegisterLib(L, "Zero.Utils.ImageLoader", typeof(Zero.Utils.ImageLoader), regs, fields, typeof(object));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateZero_Utils_ImageLoader(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// The constructor needs exactly two arguments, and both are cast to int, so New(10, 2.9)
		// constructs ImageLoader(10, 2). Any other count raises a Lua error.
		if (count == 2)
		{
			System.Int32 arg0 = (int)LuaScriptMgr.GetNumber(L, 1);
			System.Int32 arg1 = (int)LuaScriptMgr.GetNumber(L, 2);
			Zero.Utils.ImageLoader obj = new Zero.Utils.ImageLoader(arg0,arg1);
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}

		LuaDLL.luaL_error(L, "invalid arguments to method: Zero.Utils.ImageLoader.New");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	static Type classType = typeof(Zero.Utils.ImageLoader);

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetMaxCacheCount(IntPtr L)
	{
		Zero.Utils.ImageLoader obj = (Zero.Utils.ImageLoader)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.Utils.ImageLoader");
		// The Lua number is truncated to int before it reaches SetMaxCacheCount.
		System.Int32 arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		obj.SetMaxCacheCount(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ClearCache(IntPtr L)
	{
		Zero.Utils.ImageLoader obj = (Zero.Utils.ImageLoader)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.Utils.ImageLoader");
		obj.ClearCache();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LoadImage(IntPtr L)
	{
		Zero.Utils.ImageLoader obj = (Zero.Utils.ImageLoader)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.Utils.ImageLoader");
		System.String arg0 = LuaScriptMgr.GetLuaString(L, 2);
		// The target is a RawImage in slot 3, after the string in slot 2.
		UnityEngine.UI.RawImage arg1 = (UnityEngine.UI.RawImage)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.UI.RawImage));
		obj.LoadImage(arg0,arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadFile(IntPtr L)
	{
		// No self is read, so Lua calls this with dot syntax, ImageLoader.ReadFile(p).
		System.String arg0 = LuaScriptMgr.GetLuaString(L, 1);
		System.Byte[] o = Zero.Utils.ImageLoader.ReadFile(arg0);
		// The byte array is pushed with PushArray rather than Push, and the single pushed value is
		// the call's only result.
		LuaScriptMgr.PushArray(L, o);
		return 1;
	}
}
