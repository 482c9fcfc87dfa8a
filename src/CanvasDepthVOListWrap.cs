/*
 * Registers CanvasDepthVOList as a Lua class whose one field, list, sits behind a getter and a
 * setter callback, while New always raises a Lua error. Each callback reads its arguments from the
 * Lua stack and returns how many results it pushed, so the getter returns 1 and the setter 0.
 */
using System;
using LuaInterface;

/// <summary>
/// Exposes CanvasDepthVOList to Lua: its list of CanvasDepthVOs, read and assigned by reference.
/// </summary>
public class CanvasDepthVOListWrap
{
	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("New", _CreateCanvasDepthVOList),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		LuaField[] fields = new LuaField[]
		{
			new LuaField("list", get_list, set_list),
		};

		LuaScriptMgr.RegisterLib(L, "CanvasDepthVOList", typeof(CanvasDepthVOList), regs, fields, typeof(UnityEngine.MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateCanvasDepthVOList(IntPtr L)
	{
		// luaL_error does not return; a component comes from its GameObject, not from New.
		LuaDLL.luaL_error(L, "CanvasDepthVOList class does not have a constructor function");
		return 0;
	}

	static Type classType = typeof(CanvasDepthVOList);

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_list(IntPtr L)
	{
		// Slot 1 holds the indexed value. A table there with no object behind it is the class
		// table itself and gets the member-name error; any other value gets the index-on-nil
		// error.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CanvasDepthVOList obj = (CanvasDepthVOList)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name list");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index list on a nil value");
			}
		}

		LuaScriptMgr.PushObject(L, obj.list);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_list(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CanvasDepthVOList obj = (CanvasDepthVOList)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name list");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index list on a nil value");
			}
		}

		// The new value comes from slot 3, after the object and the field name.
		obj.list = (System.Collections.Generic.List<CanvasDepthVO>)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Collections.Generic.List<CanvasDepthVO>));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		// Values that are not UnityEngine.Object become null through as, so two such values
		// compare equal, and Unity's == also counts a destroyed object as equal to null.
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
