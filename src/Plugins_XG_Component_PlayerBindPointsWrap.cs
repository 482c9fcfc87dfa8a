/*
 * Exposes the PlayerBindPoints component to Lua scripts. Register builds an array of method
 * callbacks and an array of getter/setter pairs, then passes both to LuaScriptMgr.RegisterLib
 * under the full type name, with MonoBehaviour as the base type. Every callback follows the Lua
 * C-function convention: it reads its arguments from the Lua stack and returns how many results it
 * pushed. Methods take the component in slot 1 and their arguments from slot 2 onward, while field
 * setters read the new value from slot 3.
 */
using System;
using LuaInterface;

public class Plugins_XG_Component_PlayerBindPointsWrap
{
	private static System.Type classType = typeof(Plugins.XG.Component.PlayerBindPoints);

	public static void Register(System.IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("ForEditor_FindBindPoints", ForEditor_FindBindPoints),
			new LuaMethod("Bind", Bind),
			new LuaMethod("HasBindPoint", HasBindPoint),
			new LuaMethod("GetBindPoint", GetBindPoint),
			new LuaMethod("New", _CreatePlugins_XG_Component_PlayerBindPoints),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		LuaField[] fields = new LuaField[]
		{
			new LuaField("SpecialBindPointTag_BodyParent", get_SpecialBindPointTag_BodyParent, set_SpecialBindPointTag_BodyParent),
			new LuaField("bpTagList", get_bpTagList, set_bpTagList),
			new LuaField("bindPoints", get_bindPoints, set_bindPoints),
		};

		LuaScriptMgr.RegisterLib(L, "Plugins.XG.Component.PlayerBindPoints", typeof(Plugins.XG.Component.PlayerBindPoints), regs, fields, typeof(UnityEngine.MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreatePlugins_XG_Component_PlayerBindPoints(IntPtr L)
	{
		// luaL_error raises a Lua error and does not return normally; the return only satisfies
		// the int signature. Unity creates MonoBehaviour components through AddComponent rather
		// than new, so scripts must work with existing instances.
		LuaDLL.luaL_error(L, "Plugins.XG.Component.PlayerBindPoints class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_SpecialBindPointTag_BodyParent(IntPtr L)
	{
		// The field is static, so this getter ignores the stack and reads the one value shared by
		// all PlayerBindPoints instances.
		LuaScriptMgr.Push(L, Plugins.XG.Component.PlayerBindPoints.SpecialBindPointTag_BodyParent);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_bpTagList(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Plugins.XG.Component.PlayerBindPoints obj = (Plugins.XG.Component.PlayerBindPoints)o;

		// A null here means slot 1 held no PlayerBindPoints, and the Lua type of slot 1 picks the
		// message. Because luaL_error does not return, the dereference below is never reached with
		// null.
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name bpTagList");
			else
				LuaDLL.luaL_error(L, "attempt to index bpTagList on a nil value");
		}

		// PushObject gives Lua the List<string> as a .NET object, not a Lua table.
		LuaScriptMgr.PushObject(L, obj.bpTagList);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_bindPoints(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Plugins.XG.Component.PlayerBindPoints obj = (Plugins.XG.Component.PlayerBindPoints)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name bindPoints");
			else
				LuaDLL.luaL_error(L, "attempt to index bindPoints on a nil value");
		}

		LuaScriptMgr.PushObject(L, obj.bindPoints);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_SpecialBindPointTag_BodyParent(IntPtr L)
	{
		// An assignment arrives as object, key, value, so the new string sits in slot 3. Since the
		// field is static, every instance sees the change.
		Plugins.XG.Component.PlayerBindPoints.SpecialBindPointTag_BodyParent = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_bpTagList(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Plugins.XG.Component.PlayerBindPoints obj = (Plugins.XG.Component.PlayerBindPoints)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name bpTagList");
			else
				LuaDLL.luaL_error(L, "attempt to index bpTagList on a nil value");
		}

		// Slot 3 must hold a .NET List<string>. The assignment replaces the whole list reference
		// rather than editing its contents.
		obj.bpTagList = (System.Collections.Generic.List<System.String>)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Collections.Generic.List<System.String>));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_bindPoints(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Plugins.XG.Component.PlayerBindPoints obj = (Plugins.XG.Component.PlayerBindPoints)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name bindPoints");
			else
				LuaDLL.luaL_error(L, "attempt to index bindPoints on a nil value");
		}

		obj.bindPoints = (System.Collections.Generic.List<UnityEngine.Transform>)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Collections.Generic.List<UnityEngine.Transform>));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ForEditor_FindBindPoints(IntPtr L)
	{
		// Slot 1 is the receiver of a colon-style call such as obj:ForEditor_FindBindPoints(d),
		// and slot 2 must be a .NET Dictionary<int, string>.
		Plugins.XG.Component.PlayerBindPoints obj = (Plugins.XG.Component.PlayerBindPoints)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Plugins.XG.Component.PlayerBindPoints");
		System.Collections.Generic.Dictionary<System.Int32, System.String> arg0 = (System.Collections.Generic.Dictionary<System.Int32, System.String>)LuaScriptMgr.GetNetObject(L, 2, typeof(System.Collections.Generic.Dictionary<System.Int32, System.String>));
		obj.ForEditor_FindBindPoints(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Bind(IntPtr L)
	{
		Plugins.XG.Component.PlayerBindPoints obj = (Plugins.XG.Component.PlayerBindPoints)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Plugins.XG.Component.PlayerBindPoints");
		// Lua numbers arrive as double and the cast truncates toward zero, so 3.9 is passed as 3
		// and -0.5 as 0.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		UnityEngine.Transform arg1 = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Transform));
		obj.Bind(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int HasBindPoint(IntPtr L)
	{
		Plugins.XG.Component.PlayerBindPoints obj = (Plugins.XG.Component.PlayerBindPoints)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Plugins.XG.Component.PlayerBindPoints");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		bool o = obj.HasBindPoint(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetBindPoint(IntPtr L)
	{
		Plugins.XG.Component.PlayerBindPoints obj = (Plugins.XG.Component.PlayerBindPoints)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Plugins.XG.Component.PlayerBindPoints");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		UnityEngine.Transform o = obj.GetBindPoint(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		UnityEngine.Object left = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object right = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// UnityEngine.Object overloads ==, so a destroyed component compares equal to null. Values
		// that are not UnityEngine.Object become null through the as cast, so any two such values
		// compare equal.
		bool o = left == right;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
