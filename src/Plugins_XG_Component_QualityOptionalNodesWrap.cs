/*
 * Exposes the QualityOptionalNodes component to Lua with the same stack layout. It registers two
 * methods, an __eq handler, and getter/setter pairs for the levels and nodes lists, with
 * MonoBehaviour as the base type. Accessors take the component from slot 1, and setters read the
 * assigned value from slot 3.
 */
using System;
using LuaInterface;

public class Plugins_XG_Component_QualityOptionalNodesWrap
{
	private static System.Type classType = typeof(Plugins.XG.Component.QualityOptionalNodes);

	public static void Register(System.IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("ForEditor_FindNodes", ForEditor_FindNodes),
			new LuaMethod("SetNodesDisabled", SetNodesDisabled),
			new LuaMethod("New", _CreatePlugins_XG_Component_QualityOptionalNodes),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		LuaField[] fields = new LuaField[]
		{
			new LuaField("levels", get_levels, set_levels),
			new LuaField("nodes", get_nodes, set_nodes),
		};

		LuaScriptMgr.RegisterLib(L, "Plugins.XG.Component.QualityOptionalNodes", typeof(Plugins.XG.Component.QualityOptionalNodes), regs, fields, typeof(UnityEngine.MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreatePlugins_XG_Component_QualityOptionalNodes(IntPtr L)
	{
		// The error unwinds out of the call, so the trailing return is not reached in normal flow.
		LuaDLL.luaL_error(L, "Plugins.XG.Component.QualityOptionalNodes class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_levels(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Plugins.XG.Component.QualityOptionalNodes obj = (Plugins.XG.Component.QualityOptionalNodes)o;

		// Slot 1 being a Lua table means a script indexed a table that has no member of this name.
		// Any other type is reported as a nil receiver.
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name levels");
			else
				LuaDLL.luaL_error(L, "attempt to index levels on a nil value");
		}

		// The List<int> goes to Lua as a .NET object, so scripts index it through the .NET list
		// rather than as a Lua table.
		LuaScriptMgr.PushObject(L, obj.levels);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_nodes(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Plugins.XG.Component.QualityOptionalNodes obj = (Plugins.XG.Component.QualityOptionalNodes)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name nodes");
			else
				LuaDLL.luaL_error(L, "attempt to index nodes on a nil value");
		}

		LuaScriptMgr.PushObject(L, obj.nodes);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_levels(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Plugins.XG.Component.QualityOptionalNodes obj = (Plugins.XG.Component.QualityOptionalNodes)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name levels");
			else
				LuaDLL.luaL_error(L, "attempt to index levels on a nil value");
		}

		// The value in slot 3 must already be a .NET List<int>; a plain Lua table is not converted
		// here. The assignment swaps the reference and does not merge contents.
		obj.levels = (System.Collections.Generic.List<System.Int32>)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Collections.Generic.List<System.Int32>));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_nodes(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Plugins.XG.Component.QualityOptionalNodes obj = (Plugins.XG.Component.QualityOptionalNodes)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name nodes");
			else
				LuaDLL.luaL_error(L, "attempt to index nodes on a nil value");
		}

		// Same pattern as set_levels, but slot 3 must hold a List<Transform>.
		obj.nodes = (System.Collections.Generic.List<UnityEngine.Transform>)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Collections.Generic.List<UnityEngine.Transform>));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ForEditor_FindNodes(IntPtr L)
	{
		Plugins.XG.Component.QualityOptionalNodes obj = (Plugins.XG.Component.QualityOptionalNodes)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Plugins.XG.Component.QualityOptionalNodes");
		// Slot 2 must be a .NET Dictionary<int, string> passed in from Lua.
		System.Collections.Generic.Dictionary<System.Int32, System.String> arg0 = (System.Collections.Generic.Dictionary<System.Int32, System.String>)LuaScriptMgr.GetNetObject(L, 2, typeof(System.Collections.Generic.Dictionary<System.Int32, System.String>));
		obj.ForEditor_FindNodes(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetNodesDisabled(IntPtr L)
	{
		Plugins.XG.Component.QualityOptionalNodes obj = (Plugins.XG.Component.QualityOptionalNodes)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Plugins.XG.Component.QualityOptionalNodes");
		// The Lua number is cast from double to int with truncation, so 2.8 reaches
		// SetNodesDisabled as 2 and -1.7 as -1.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		obj.SetNodesDisabled(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		UnityEngine.Object left = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object right = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// Relies on Unity's overloaded ==, which treats a destroyed object as equal to null.
		bool o = left == right;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
