/*
 * Exposes Unity's Image.Type enum to Lua the same way: Register hands the enums table to
 * LuaScriptMgr.RegisterLib, whose entries map each member name to a callback pushing that value,
 * plus IntToEnum for converting numbers.
 */
using System;
using LuaInterface;

public class UnityEngine_UI_Image_TypeWrap
{
	public static void Register(IntPtr L)
	{
		LuaScriptMgr.RegisterLib(L, "UnityEngine.UI.Image.Type", typeof(UnityEngine.UI.Image.Type), enums);
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetSimple(IntPtr L)
	{
		LuaScriptMgr.Push(L, UnityEngine.UI.Image.Type.Simple);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetSliced(IntPtr L)
	{
		LuaScriptMgr.Push(L, UnityEngine.UI.Image.Type.Sliced);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetTiled(IntPtr L)
	{
		LuaScriptMgr.Push(L, UnityEngine.UI.Image.Type.Tiled);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetFilled(IntPtr L)
	{
		LuaScriptMgr.Push(L, UnityEngine.UI.Image.Type.Filled);
		return 1;
	}

	/// <summary>
	/// The name strings in this table are the keys Lua code uses, so renaming one changes what Lua
	/// scripts must call.
	/// </summary>
	static LuaMethod[] enums = new LuaMethod[]
	{
		new LuaMethod("Simple", GetSimple),
		new LuaMethod("Sliced", GetSliced),
		new LuaMethod("Tiled", GetTiled),
		new LuaMethod("Filled", GetFilled),
		new LuaMethod("IntToEnum", IntToEnum),	
	};
	
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int IntToEnum(System.IntPtr L)
    {
		// Argument 1 is truncated to int; a value outside the defined members still casts without
		// error.
		int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
		UnityEngine.UI.Image.Type o = (UnityEngine.UI.Image.Type)arg0;
        LuaScriptMgr.Push(L, o);
        return 1;
    }
}
