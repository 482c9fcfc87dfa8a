/*
 * Makes ProtoUtils' static conversions between direction vectors, integer angles, a power value
 * and integer pairs callable from Lua. Each wrapper reads its arguments from fixed stack slots,
 * calls the matching static method and pushes exactly one result. The type is registered with
 * object as its base and an empty field table.
 */
using System;
using LuaInterface;
using UnityEngine;
using MELRAVO.Game.Utils;

public class XG_Game_Utils_ProtoUtilsWrap
{
	public static void Register(IntPtr L)
	{
		LuaMethod[] array = new LuaMethod[]
		{
			new LuaMethod("Dir2Angle", Dir2Angle),
			new LuaMethod("Angle2Dir", Angle2Dir),
			new LuaMethod("Dir2Power", Dir2Power),
			new LuaMethod("ToVec3", ToVec3),
			new LuaMethod("New", _CreateXG_Game_Utils_ProtoUtils),
			new LuaMethod("GetClassType", GetClassType)
		};
		LuaField[] fields = new LuaField[0];
		LuaScriptMgr.RegisterLib(L, "MELRAVO.Game.Utils.ProtoUtils", typeof(ProtoUtils), array, fields, typeof(object));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateXG_Game_Utils_ProtoUtils(IntPtr L)
	{
		int num = LuaDLL.lua_gettop(L);
		int result;
		// New accepts no arguments; any argument count above zero raises a Lua error.
		if (num == 0)
		{
			ProtoUtils o = new ProtoUtils();
			LuaScriptMgr.PushObject(L, o);
			result = 1;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: MELRAVO.Game.Utils.ProtoUtils.New");
			result = 0;
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, XG_Game_Utils_ProtoUtilsWrap.classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Dir2Angle(IntPtr L)
	{
		Vector3 vector = LuaScriptMgr.GetVector3(L, 1);
		int num = ProtoUtils.Dir2Angle(vector);
		LuaScriptMgr.Push(L, num);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Angle2Dir(IntPtr L)
	{
		// Lua numbers are doubles, and the int cast truncates toward zero, so 89.9 becomes 89 and
		// -1.5 becomes -1 before Angle2Dir sees it.
		int degree = (int)LuaScriptMgr.GetNumber(L, 1);
		Vector3 vector = ProtoUtils.Angle2Dir(degree);
		LuaScriptMgr.Push(L, vector);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Dir2Power(IntPtr L)
	{
		Vector3 vector = LuaScriptMgr.GetVector3(L, 1);
		float num = ProtoUtils.Dir2Power(vector);
		LuaScriptMgr.Push(L, num);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ToVec3(IntPtr L)
	{
		// Both coordinates are truncated the same way: (3.7, -2.2) arrives as (3, -2).
		int x = (int)LuaScriptMgr.GetNumber(L, 1);
		int y = (int)LuaScriptMgr.GetNumber(L, 2);
		Vector3 vector = ProtoUtils.ToVec3(x, y);
		LuaScriptMgr.Push(L, vector);
		return 1;
	}

	private static Type classType = typeof(ProtoUtils);
}
