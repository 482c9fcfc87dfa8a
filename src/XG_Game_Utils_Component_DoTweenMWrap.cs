/*
 * Exposes a tweening helper type to Lua scripts. Register builds a table of Lua-callable functions
 * plus a read-only instance field and hands them to LuaScriptMgr.RegisterLib under the type's full
 * name, with System.Object as the base. Each callback reads its arguments from fixed Lua stack
 * slots, converts them to .NET types, forwards the call, and returns how many values it pushed
 * back. Instance methods take the target from slot 1, as a Lua colon call supplies it, so their
 * arguments start at slot 2; static ones start at slot 1. Since New only raises an error, scripts
 * reach an object through the instance field.
 */
using System;
using System.Collections.Generic;
using LuaInterface;

public class XG_Game_Utils_Component_DoTweenMWrap
{
	/// <summary>
	/// Cached Type object that GetClassType pushes, so scripts can obtain the reflected type
	/// without a lookup per call.
	/// </summary>
	static Type classType = typeof(MELRAVO.Game.Utils.Component.DoTweenM);

	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("ClearTweeners", ClearTweeners),
			new LuaMethod("AddTweener", AddTweener),
			new LuaMethod("PlayTweeners", PlayTweeners),
			new LuaMethod("TweenToList", TweenToList),
			new LuaMethod("TweenToX", TweenToX),
			new LuaMethod("Play", Play),
			new LuaMethod("Pause", Pause),
			new LuaMethod("Kill", Kill),
			new LuaMethod("Clear", Clear),
			new LuaMethod("RotateAround", RotateAround),
			new LuaMethod("ScaleTween", ScaleTween),
			new LuaMethod("New", _CreateXG_Game_Utils_Component_DoTweenM),
			new LuaMethod("GetClassType", GetClassType),
		};

		// The setter is null, so Lua can read instance but has no binding for assigning it.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("instance", get_instance, null),
		};

		LuaScriptMgr.RegisterLib(L, "MELRAVO.Game.Utils.Component.DoTweenM", typeof(MELRAVO.Game.Utils.Component.DoTweenM), regs, fields, typeof(System.Object));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateXG_Game_Utils_Component_DoTweenM(IntPtr L)
	{
		// Any Lua call to New is reported as a Lua error instead of creating an object.
		LuaDLL.luaL_error(L, "MELRAVO.Game.Utils.Component.DoTweenM class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_instance(IntPtr L)
	{
		LuaScriptMgr.PushObject(L, MELRAVO.Game.Utils.Component.DoTweenM.instance);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ClearTweeners(IntPtr L)
	{
		// Slot 1 is the self object from a colon call; nothing is pushed back, hence the return of
		// 0.
		MELRAVO.Game.Utils.Component.DoTweenM obj = (MELRAVO.Game.Utils.Component.DoTweenM)LuaScriptMgr.GetNetObjectSelf(L, 1, "MELRAVO.Game.Utils.Component.DoTweenM");
		obj.ClearTweeners();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AddTweener(IntPtr L)
	{
		MELRAVO.Game.Utils.Component.DoTweenM obj = (MELRAVO.Game.Utils.Component.DoTweenM)LuaScriptMgr.GetNetObjectSelf(L, 1, "MELRAVO.Game.Utils.Component.DoTweenM");
		UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.Transform));
		// Lua numbers arrive as doubles and are narrowed to float here and in slot 4.
		float arg1 = (float)LuaScriptMgr.GetNumber(L, 3);
		float arg2 = (float)LuaScriptMgr.GetNumber(L, 4);
		obj.AddTweener(arg0, arg1, arg2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PlayTweeners(IntPtr L)
	{
		MELRAVO.Game.Utils.Component.DoTweenM obj = (MELRAVO.Game.Utils.Component.DoTweenM)LuaScriptMgr.GetNetObjectSelf(L, 1, "MELRAVO.Game.Utils.Component.DoTweenM");
		// The cast to int truncates toward zero, so 2.7 from Lua becomes 2 and -2.7 becomes -2.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		obj.PlayTweeners(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int TweenToList(IntPtr L)
	{
		MELRAVO.Game.Utils.Component.DoTweenM obj = (MELRAVO.Game.Utils.Component.DoTweenM)LuaScriptMgr.GetNetObjectSelf(L, 1, "MELRAVO.Game.Utils.Component.DoTweenM");
		// Slots 2 to 4 are read as .NET List objects of the stated element types, and slot 5
		// supplies an int that is truncated like any other number.
		System.Collections.Generic.List<UnityEngine.Transform> arg0 = (System.Collections.Generic.List<UnityEngine.Transform>)LuaScriptMgr.GetNetObject(L, 2, typeof(System.Collections.Generic.List<UnityEngine.Transform>));
		System.Collections.Generic.List<float> arg1 = (System.Collections.Generic.List<float>)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Collections.Generic.List<float>));
		System.Collections.Generic.List<float> arg2 = (System.Collections.Generic.List<float>)LuaScriptMgr.GetNetObject(L, 4, typeof(System.Collections.Generic.List<float>));
		int arg3 = (int)LuaScriptMgr.GetNumber(L, 5);
		obj.TweenToList(arg0, arg1, arg2, arg3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int TweenToX(IntPtr L)
	{
		// TweenToX is static, so there is no self and the first argument is read from slot 1.
		UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.GameObject));
		float arg1 = (float)LuaScriptMgr.GetNumber(L, 2);
		float arg2 = (float)LuaScriptMgr.GetNumber(L, 3);
		bool arg3 = LuaScriptMgr.GetBoolean(L, 4);
		MELRAVO.Game.Utils.Component.DoTweenM.TweenToX(arg0, arg1, arg2, arg3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Play(IntPtr L)
	{
		// Play, Pause, Kill and Clear take no arguments, ignore the Lua stack and push nothing.
		MELRAVO.Game.Utils.Component.DoTweenM.Play();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Pause(IntPtr L)
	{
		MELRAVO.Game.Utils.Component.DoTweenM.Pause();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Kill(IntPtr L)
	{
		MELRAVO.Game.Utils.Component.DoTweenM.Kill();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Clear(IntPtr L)
	{
		MELRAVO.Game.Utils.Component.DoTweenM.Clear();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RotateAround(IntPtr L)
	{
		UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.GameObject));
		MELRAVO.Game.Utils.Component.DoTweenM.RotateAround(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ScaleTween(IntPtr L)
	{
		UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.GameObject));
		MELRAVO.Game.Utils.Component.DoTweenM.ScaleTween(arg0);
		return 0;
	}
}
