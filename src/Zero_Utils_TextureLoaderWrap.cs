/*
 * Exposes a texture loader type to Lua scripts. Register gathers eight method callbacks and one
 * static field accessor and passes them to LuaScriptMgr.RegisterLib under the dotted name. Each
 * callback reads its arguments from the Lua stack by position, casts them to the C# parameter
 * types, calls the matching member and returns the number of values it pushed. Instance methods
 * take the loader object from stack slot 1, so Lua has to call them with colon syntax. ReadFile
 * and the defaultImage field are static and read no object.
 */
using System;
using LuaInterface;

public class Zero_Utils_TextureLoaderWrap {
	public static void Register(IntPtr L) {
		LuaMethod[] methods = new LuaMethod[]{
			new LuaMethod("SetMaxCacheCount", SetMaxCacheCount),
			new LuaMethod("ClearCache", ClearCache),
			new LuaMethod("ClearBigImageCache", ClearBigImageCache),
			new LuaMethod("LoadImage", LoadImage),
			new LuaMethod("ParseExtParam", ParseExtParam),
			new LuaMethod("ReadFile", ReadFile),
			new LuaMethod("New", _CreateZero_Utils_TextureLoader),
			new LuaMethod("GetClassType", GetClassType),
		};

		LuaField[] fields = new LuaField[]{
			new LuaField("defaultImage", get_defaultImage, set_defaultImage),
		};

		LuaScriptMgr.RegisterLib(L, "Zero.Utils.TextureLoader", typeof(Zero.Utils.TextureLoader), methods, fields, typeof(System.Object));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateZero_Utils_TextureLoader(IntPtr L) {
		int count = LuaDLL.lua_gettop(L);

		// The constructor takes exactly two numbers. Any other argument count raises a Lua error
		// instead of building a loader.
		if (count == 2) {
			// The cast truncates toward zero, so a Lua value of 2.7 arrives as 2.
			int arg0 = (int)LuaScriptMgr.GetNumber(L, 1);
			int arg1 = (int)LuaScriptMgr.GetNumber(L, 2);
			Zero.Utils.TextureLoader obj = new Zero.Utils.TextureLoader(arg0,arg1);
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		LuaDLL.luaL_error(L, "invalid arguments to method: Zero.Utils.TextureLoader.New");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_defaultImage(IntPtr L) {
		LuaScriptMgr.Push(L, Zero.Utils.TextureLoader.defaultImage);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_defaultImage(IntPtr L) {
		// A field assignment arrives here as object, key, value, so the new texture is read from
		// slot 3. This static field ignores slots 1 and 2.
		Zero.Utils.TextureLoader.defaultImage = (UnityEngine.Texture)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Texture));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetMaxCacheCount(IntPtr L) {
		// Slot 1 must hold the loader instance. The class name passed here is the one used when
		// the object is looked up.
		Zero.Utils.TextureLoader obj = (Zero.Utils.TextureLoader)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.Utils.TextureLoader");
		// The Lua number is truncated to int before the cache limit is set.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		obj.SetMaxCacheCount(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ClearCache(IntPtr L) {
		Zero.Utils.TextureLoader obj = (Zero.Utils.TextureLoader)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.Utils.TextureLoader");
		obj.ClearCache();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ClearBigImageCache(IntPtr L) {
		Zero.Utils.TextureLoader obj = (Zero.Utils.TextureLoader)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.Utils.TextureLoader");
		obj.ClearBigImageCache();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LoadImage(IntPtr L) {
		Zero.Utils.TextureLoader obj = (Zero.Utils.TextureLoader)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.Utils.TextureLoader");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		// The argument order is a string, then the target RawImage, then a second string. The
		// image sits in slot 3, between the two strings.
		UnityEngine.UI.RawImage arg1 = (UnityEngine.UI.RawImage)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.UI.RawImage));
		string arg2 = LuaScriptMgr.GetLuaString(L, 4);
		obj.LoadImage(arg0,arg1,arg2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ParseExtParam(IntPtr L) {
		Zero.Utils.TextureLoader obj = (Zero.Utils.TextureLoader)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.Utils.TextureLoader");
		UnityEngine.UI.RawImage arg0 = (UnityEngine.UI.RawImage)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.UI.RawImage));
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		obj.ParseExtParam(arg0,arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadFile(IntPtr L) {
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		// This is a static call, so the path string comes from slot 1 rather than slot 2.
		byte[] o = Zero.Utils.TextureLoader.ReadFile(arg0);
		// The byte array goes back to Lua as one array value, which matches the return count of 1.
		LuaScriptMgr.PushArray(L, o);
		return 1;
	}

	/// <summary>
	/// This is cached once so that GetClassType can push the same Type object on every call.
	/// </summary>
	static Type classType = typeof(Zero.Utils.TextureLoader);
}
