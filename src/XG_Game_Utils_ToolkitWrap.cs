/*
 * Exposes Toolkit's static helpers to Lua: centre finding for renderers or game objects, address
 * lookup from a URL, string version comparison, seeding and drawing random integers, and the
 * static InvalidVersionComparation value. Each wrapper reads fixed stack slots, forwards to
 * Toolkit and pushes at most one result. New builds a plain Toolkit only when called with no
 * arguments.
 */
using System;
using LuaInterface;
using UnityEngine;
using MELRAVO.Game.Utils;

public class XG_Game_Utils_ToolkitWrap
{
	public static void Register(IntPtr L)
	{
		LuaMethod[] array = new LuaMethod[]
		{
			new LuaMethod("FindCenterPos", FindCenterPos),
			new LuaMethod("GetAddr", GetAddr),
			new LuaMethod("GetAddrStr", GetAddrStr),
			new LuaMethod("CompareStrVersions", CompareStrVersions),
			new LuaMethod("SetRandSeed", SetRandSeed),
			new LuaMethod("Rand", Rand),
			new LuaMethod("RandRange", RandRange),
			new LuaMethod("New", _CreateXG_Game_Utils_Toolkit),
			new LuaMethod("GetClassType", GetClassType)
		};
		LuaField[] fields = new LuaField[]
		{
			new LuaField("InvalidVersionComparation", get_InvalidVersionComparation, set_InvalidVersionComparation)
		};
		LuaScriptMgr.RegisterLib(L, "MELRAVO.Game.Utils.Toolkit", typeof(Toolkit), array, fields, typeof(object));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateXG_Game_Utils_Toolkit(IntPtr L)
	{
		int num = LuaDLL.lua_gettop(L);
		int result;
		if (num == 0)
		{
			Toolkit o = new Toolkit();
			LuaScriptMgr.PushObject(L, o);
			result = 1;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: MELRAVO.Game.Utils.Toolkit.New");
			result = 0;
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, XG_Game_Utils_ToolkitWrap.classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_InvalidVersionComparation(IntPtr L)
	{
		LuaScriptMgr.Push(L, Toolkit.InvalidVersionComparation);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_InvalidVersionComparation(IntPtr L)
	{
		// The value sits at index 3 because a field assignment puts the table, the key and then
		// the value on the stack.
		Toolkit.InvalidVersionComparation = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int FindCenterPos(IntPtr L)
	{
		int num = LuaDLL.lua_gettop(L);
		int result;
		// The overload is chosen by trying Renderer[] first and GameObject[] second. Exactly one
		// argument is required, and anything else raises a Lua error.
		if (num == 1 && LuaScriptMgr.CheckTypes(L, 1, typeof(Renderer[])))
		{
			Renderer[] array = LuaScriptMgr.GetArrayObject<Renderer>(L, 1);
			Vector3 vector = Toolkit.FindCenterPos(array);
			LuaScriptMgr.Push(L, vector);
			result = 1;
		}
		else
		{
			if (num == 1 && LuaScriptMgr.CheckTypes(L, 1, typeof(GameObject[])))
			{
				GameObject[] array2 = LuaScriptMgr.GetArrayObject<GameObject>(L, 1);
				Vector3 vector2 = Toolkit.FindCenterPos(array2);
				LuaScriptMgr.Push(L, vector2);
				result = 1;
			}
			else
			{
				LuaDLL.luaL_error(L, "invalid arguments to method: MELRAVO.Game.Utils.Toolkit.FindCenterPos");
				result = 0;
			}
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetAddr(IntPtr L)
	{
		string url = LuaScriptMgr.GetLuaString(L, 1);
		System.Net.IPAddress addr = Toolkit.GetAddr(url);
		// PushObject hands Lua the IPAddress as a C# object reference, while GetAddrStr below
		// returns a plain Lua string.
		LuaScriptMgr.PushObject(L, addr);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetAddrStr(IntPtr L)
	{
		string url = LuaScriptMgr.GetLuaString(L, 1);
		string addrStr = Toolkit.GetAddrStr(url);
		LuaScriptMgr.Push(L, addrStr);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CompareStrVersions(IntPtr L)
	{
		string oneVersion = LuaScriptMgr.GetLuaString(L, 1);
		string anotherVersion = LuaScriptMgr.GetLuaString(L, 2);
		// The int from CompareStrVersions is pushed unchanged, and its meaning is left to Toolkit.
		int num = Toolkit.CompareStrVersions(oneVersion, anotherVersion);
		LuaScriptMgr.Push(L, num);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetRandSeed(IntPtr L)
	{
		// The seed is truncated toward zero like the other integer arguments.
		int seed = (int)LuaScriptMgr.GetNumber(L, 1);
		Toolkit.SetRandSeed(seed);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Rand(IntPtr L)
	{
		int num = Toolkit.Rand();
		LuaScriptMgr.Push(L, num);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RandRange(IntPtr L)
	{
		// Both bounds truncate, so RandRange(1.9, 10.2) forwards (1, 10); which ends are inclusive
		// is up to Toolkit.RandRange.
		int low = (int)LuaScriptMgr.GetNumber(L, 1);
		int high = (int)LuaScriptMgr.GetNumber(L, 2);
		int num = Toolkit.RandRange(low, high);
		LuaScriptMgr.Push(L, num);
		return 1;
	}

	private static Type classType = typeof(Toolkit);
}
