/*
 * Binds a canvas depth component to Lua. Register exposes UpdateDepth, GetClassType, a New that
 * always errors, an __eq metamethod and four read/write fields, and registers
 * UnityEngine.MonoBehaviour as the base. Every field getter and setter follows one pattern: fetch
 * slot 1 as the object, raise a Lua error naming the member if it is null, then push the field or
 * assign it from slot 3. The error text separates a Lua table, reported as an unknown member, from
 * any other value, reported as indexing nil. __eq compares two values through Unity's object
 * equality.
 */
using System;
using LuaInterface;

public class XG_Game_Utils_Component_ForUI_CanvasDepthWrap
{
	static Type classType = typeof(MELRAVO.Game.Utils.Component.ForUI.CanvasDepth);

	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("UpdateDepth", UpdateDepth),
			new LuaMethod("New", _CreateXG_Game_Utils_Component_ForUI_CanvasDepth),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		// Every field is given both a getter and a setter, so all four can be read and assigned
		// from Lua.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("order", get_order, set_order),
			new LuaField("sortingLayerName", get_sortingLayerName, set_sortingLayerName),
			new LuaField("isUI", get_isUI, set_isUI),
			new LuaField("isClip", get_isClip, set_isClip),
		};

		LuaScriptMgr.RegisterLib(L, "MELRAVO.Game.Utils.Component.ForUI.CanvasDepth", typeof(MELRAVO.Game.Utils.Component.ForUI.CanvasDepth), regs, fields, typeof(UnityEngine.MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateXG_Game_Utils_Component_ForUI_CanvasDepth(IntPtr L)
	{
		LuaDLL.luaL_error(L, "MELRAVO.Game.Utils.Component.ForUI.CanvasDepth class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_order(IntPtr L)
	{
		// A null o passes the cast and is caught by the null check below, which turns it into a
		// Lua error.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Utils.Component.ForUI.CanvasDepth obj = (MELRAVO.Game.Utils.Component.ForUI.CanvasDepth)o;

		if (obj == null)
		{
			// The Lua type of slot 1 picks the message: a table gets "unknown member name",
			// anything else is treated as nil.
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name order");
			else
				LuaDLL.luaL_error(L, "attempt to index order on a nil value");
		}

		// One value is pushed, so the getter returns 1.
		LuaScriptMgr.Push(L, obj.order);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_sortingLayerName(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Utils.Component.ForUI.CanvasDepth obj = (MELRAVO.Game.Utils.Component.ForUI.CanvasDepth)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name sortingLayerName");
			else
				LuaDLL.luaL_error(L, "attempt to index sortingLayerName on a nil value");
		}

		LuaScriptMgr.Push(L, obj.sortingLayerName);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_isUI(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Utils.Component.ForUI.CanvasDepth obj = (MELRAVO.Game.Utils.Component.ForUI.CanvasDepth)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name isUI");
			else
				LuaDLL.luaL_error(L, "attempt to index isUI on a nil value");
		}

		LuaScriptMgr.Push(L, obj.isUI);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_isClip(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Utils.Component.ForUI.CanvasDepth obj = (MELRAVO.Game.Utils.Component.ForUI.CanvasDepth)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name isClip");
			else
				LuaDLL.luaL_error(L, "attempt to index isClip on a nil value");
		}

		LuaScriptMgr.Push(L, obj.isClip);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_order(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Utils.Component.ForUI.CanvasDepth obj = (MELRAVO.Game.Utils.Component.ForUI.CanvasDepth)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name order");
			else
				LuaDLL.luaL_error(L, "attempt to index order on a nil value");
		}

		// In a field assignment the key sits in slot 2 and the new value in slot 3; the int cast
		// truncates, so -1.9 becomes -1.
		obj.order = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_sortingLayerName(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Utils.Component.ForUI.CanvasDepth obj = (MELRAVO.Game.Utils.Component.ForUI.CanvasDepth)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name sortingLayerName");
			else
				LuaDLL.luaL_error(L, "attempt to index sortingLayerName on a nil value");
		}

		// The layer name is taken from slot 3 as a string, the same slot every setter here reads.
		obj.sortingLayerName = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_isUI(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Utils.Component.ForUI.CanvasDepth obj = (MELRAVO.Game.Utils.Component.ForUI.CanvasDepth)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name isUI");
			else
				LuaDLL.luaL_error(L, "attempt to index isUI on a nil value");
		}

		// The flag is read from slot 3 with GetBoolean and assigned directly.
		obj.isUI = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_isClip(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Utils.Component.ForUI.CanvasDepth obj = (MELRAVO.Game.Utils.Component.ForUI.CanvasDepth)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name isClip");
			else
				LuaDLL.luaL_error(L, "attempt to index isClip on a nil value");
		}

		obj.isClip = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int UpdateDepth(IntPtr L)
	{
		// UpdateDepth fetches self with GetUnityObjectSelf, not GetLuaObject, so it does not
		// produce the field accessors' member-specific nil messages.
		MELRAVO.Game.Utils.Component.ForUI.CanvasDepth obj = (MELRAVO.Game.Utils.Component.ForUI.CanvasDepth)LuaScriptMgr.GetUnityObjectSelf(L, 1, "MELRAVO.Game.Utils.Component.ForUI.CanvasDepth");
		obj.UpdateDepth();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		// The `as` conversions turn any non-Unity value into null, so two such values compare
		// equal; Unity's overloaded == also treats a destroyed object as equal to null.
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
