/*
 * Exposes the first loading view to Lua as Zero.UI.FirstLoadView, letting scripts create it, bind
 * it to a GameObject, drive its status and progress displays, and close or dispose it. Register
 * installs the method table and two fields, the static instance and ViewGO. Instance callbacks
 * fetch the view from slot 1 with GetNetObjectSelf, read their remaining arguments from slot 2
 * onward, forward them unchanged, and return 0 unless they push a result back.
 */
using System;
using LuaInterface;
using UnityEngine;
using System.Collections;
public class Zero_UI_FirstLoadViewWrap
{
	public static void Register(IntPtr L)
	{
		LuaMethod[] methods = new LuaMethod[]
		{
			new LuaMethod("Init", Init),
			new LuaMethod("Dispose", Dispose),
			new LuaMethod("CloseView", CloseView),
			new LuaMethod("SetStatus", SetStatus),
			new LuaMethod("GenGameLoadingTextList", GenGameLoadingTextList),
			new LuaMethod("SetGameUpdateProgress", SetGameUpdateProgress),
			new LuaMethod("SetGameResInitProgress", SetGameResInitProgress),
			new LuaMethod("ShowNoticePanel", ShowNoticePanel),
			new LuaMethod("SetIsConfirmToUpdate", SetIsConfirmToUpdate),
			new LuaMethod("SetTaskProgresses", SetTaskProgresses),
			new LuaMethod("New", _CreateZero_UI_FirstLoadView),
			new LuaMethod("GetClassType", GetClassType),
		};
		LuaField[] fields = new LuaField[]
		{
			new LuaField("instance", get_instance, set_instance),
			new LuaField("ViewGO", get_ViewGO, null),
		};

		LuaScriptMgr.RegisterLib(L, "Zero.UI.FirstLoadView", typeof(Zero.UI.FirstLoadView), methods, fields, typeof(object));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateZero_UI_FirstLoadView(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// New accepts no arguments; any argument raises a Lua error rather than creating a view.
		if (count == 0)
		{
			Zero.UI.FirstLoadView obj = new Zero.UI.FirstLoadView();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: Zero.UI.FirstLoadView.New");
		}

		return 0;
	}

	static Type classType = typeof(Zero.UI.FirstLoadView);

	/// <summary>
	/// Get the type information .
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_instance(IntPtr L)
	{
		LuaScriptMgr.PushObject(L, Zero.UI.FirstLoadView.instance);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ViewGO(IntPtr L)
	{
		// The target comes from slot 1, the object the field was read on.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Zero.UI.FirstLoadView ThisZero_UI_FirstLoadView = (Zero.UI.FirstLoadView)o;

		// A null target gets one of two messages: a Lua table in slot 1 means the name was not
		// found on it, anything else is reported as indexing a nil value.
		if (ThisZero_UI_FirstLoadView == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name ViewGO");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index ViewGO on a nil value");
			}
		}

		LuaScriptMgr.Push(L, ThisZero_UI_FirstLoadView.ViewGO);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_instance(IntPtr L)
	{
		// Slot 3 holds the assigned value, following the target and key of the Lua assignment.
		Zero.UI.FirstLoadView.instance = (Zero.UI.FirstLoadView)LuaScriptMgr.GetNetObject(L, 3, typeof(Zero.UI.FirstLoadView));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Init(IntPtr L)
	{
		Zero.UI.FirstLoadView obj = (Zero.UI.FirstLoadView)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.UI.FirstLoadView");
		UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.GameObject));
		obj.Init(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Dispose(IntPtr L)
	{
		Zero.UI.FirstLoadView obj = (Zero.UI.FirstLoadView)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.UI.FirstLoadView");
		obj.Dispose();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CloseView(IntPtr L)
	{
		Zero.UI.FirstLoadView obj = (Zero.UI.FirstLoadView)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.UI.FirstLoadView");
		obj.CloseView();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetStatus(IntPtr L)
	{
		Zero.UI.FirstLoadView obj = (Zero.UI.FirstLoadView)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.UI.FirstLoadView");
		// The status is read through the object lookup rather than GetNumber and cast to the enum
		// type.
		Zero.UI.GameLoadViewStatus arg0 = (Zero.UI.GameLoadViewStatus)LuaScriptMgr.GetNetObject(L, 2, typeof(Zero.UI.GameLoadViewStatus));
		obj.SetStatus(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GenGameLoadingTextList(IntPtr L)
	{
		Zero.UI.FirstLoadView obj = (Zero.UI.FirstLoadView)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.UI.FirstLoadView");
		obj.GenGameLoadingTextList();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetGameUpdateProgress(IntPtr L)
	{
		Zero.UI.FirstLoadView obj = (Zero.UI.FirstLoadView)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.UI.FirstLoadView");
		// The progress number is narrowed from the Lua double to float; the string at slot 3 is
		// forwarded with it.
		float arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		obj.SetGameUpdateProgress(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetGameResInitProgress(IntPtr L)
	{
		Zero.UI.FirstLoadView obj = (Zero.UI.FirstLoadView)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.UI.FirstLoadView");
		float arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
		obj.SetGameResInitProgress(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ShowNoticePanel(IntPtr L)
	{
		Zero.UI.FirstLoadView obj = (Zero.UI.FirstLoadView)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.UI.FirstLoadView");
		float arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
		// The IEnumerator from ShowNoticePanel is not iterated here; it is pushed back as the
		// single result, leaving it to Lua to drive.
		IEnumerator o = obj.ShowNoticePanel(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetIsConfirmToUpdate(IntPtr L)
	{
		Zero.UI.FirstLoadView obj = (Zero.UI.FirstLoadView)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.UI.FirstLoadView");
		bool arg0 = LuaScriptMgr.GetBoolean(L, 2);
		obj.SetIsConfirmToUpdate(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetTaskProgresses(IntPtr L)
	{
		Zero.UI.FirstLoadView obj = (Zero.UI.FirstLoadView)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.UI.FirstLoadView");
		// The two arrays are read separately from slots 2 and 3 and passed as they come; this
		// callback does not compare their lengths, so any pairing of task types with progress
		// values by position is up to SetTaskProgresses.
		Zero.UI.GameResInitTaskType[] arg0 = LuaScriptMgr.GetArrayObject<Zero.UI.GameResInitTaskType>(L, 2);
		float[] arg1 = LuaScriptMgr.GetArrayNumber<float>(L, 3);
		obj.SetTaskProgresses(arg0, arg1);
		return 0;
	}
}
