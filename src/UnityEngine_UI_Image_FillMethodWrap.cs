/*
 * Exposes Unity's Image.FillMethod enum to Lua under its full dotted name. Register passes the
 * enums table to LuaScriptMgr.RegisterLib; each entry pairs a Lua-visible name with a callback
 * that pushes one fixed value, and IntToEnum maps a Lua number back to the enum.
 */
using System;
using LuaInterface;

public class UnityEngine_UI_Image_FillMethodWrap
{
	public static void Register(IntPtr L)
	{
		LuaScriptMgr.RegisterLib(L, "UnityEngine.UI.Image.FillMethod", typeof(UnityEngine.UI.Image.FillMethod), enums);
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetHorizontal(IntPtr L)
	{
		// Follows the Lua C function convention: push the value, then return the count of results
		// left on the stack.
		LuaScriptMgr.Push(L, UnityEngine.UI.Image.FillMethod.Horizontal);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetVertical(IntPtr L)
	{
		LuaScriptMgr.Push(L, UnityEngine.UI.Image.FillMethod.Vertical);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetRadial90(IntPtr L)
	{
		LuaScriptMgr.Push(L, UnityEngine.UI.Image.FillMethod.Radial90);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetRadial180(IntPtr L)
	{
		LuaScriptMgr.Push(L, UnityEngine.UI.Image.FillMethod.Radial180);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetRadial360(IntPtr L)
	{
		LuaScriptMgr.Push(L, UnityEngine.UI.Image.FillMethod.Radial360);
		return 1;
	}

	static LuaMethod[] enums = new LuaMethod[]
	{
		new LuaMethod("Horizontal", GetHorizontal),
		new LuaMethod("Vertical", GetVertical),
		new LuaMethod("Radial90", GetRadial90),
		new LuaMethod("Radial180", GetRadial180),
		new LuaMethod("Radial360", GetRadial360),
		new LuaMethod("IntToEnum", IntToEnum),	
	};
	
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int IntToEnum(System.IntPtr L)
    {
		// lua_tonumber yields a double and the int cast truncates toward zero, so 2.9 becomes 2;
		// the enum cast then does no range check.
		int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
		UnityEngine.UI.Image.FillMethod o = (UnityEngine.UI.Image.FillMethod)arg0;
        LuaScriptMgr.Push(L, o);
        return 1;
    }
}
