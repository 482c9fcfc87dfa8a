/*
 * Exposes the UrlClickEvent type to Lua under its dotted name, registering a zero-argument
 * constructor and a type getter, with UnityEvent<string> named as its base type.
 */
using System;

using LuaInterface;

public class UguiExtensions_TextEx_UrlClickEventWrap
{
	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]{
		new LuaMethod("New", _CreateUguiExtensions_TextEx_UrlClickEvent),
		new LuaMethod("GetClassType", GetClassType),
		};

		LuaField[] fields = new LuaField[]{
		};

		LuaScriptMgr.RegisterLib(L, "UguiExtensions.TextEx.UrlClickEvent", typeof(UguiExtensions.TextEx.UrlClickEvent), regs, fields, typeof(UnityEngine.Events.UnityEvent<System.String>));
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateUguiExtensions_TextEx_UrlClickEvent(IntPtr L)
	{
		// Lua passes arguments on its stack, so the stack height is the argument count.
		int count = LuaDLL.lua_gettop(L);

		if (count == 0)
		{
			UguiExtensions.TextEx.UrlClickEvent obj = new UguiExtensions.TextEx.UrlClickEvent();
			LuaScriptMgr.PushObject(L, obj);
			// Returning 1 tells Lua that one result, the new object, was pushed.
			return 1;
		}
		else
		{
			// luaL_error raises a Lua error and does not return normally.
			LuaDLL.luaL_error(L, "invalid arguments to method: UguiExtensions.TextEx.UrlClickEvent.New");
		}

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		// Pushes the cached Type as the single result.
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	static Type classType = typeof(UguiExtensions.TextEx.UrlClickEvent);
}
