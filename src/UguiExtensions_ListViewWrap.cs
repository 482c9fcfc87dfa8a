/*
 * Exposes UguiExtensions.ListView to Lua through LuaInterface: Register builds a table of callable
 * methods and a table of field accessors and hands both to LuaScriptMgr.RegisterLib under the name
 * "UguiExtensions.ListView". Every callback reads its arguments from the Lua stack by slot number,
 * calls into the ListView, pushes any result and returns how many values it pushed. Property
 * accessors take the instance from slot 1 and turn a missing instance into a Lua error. Method
 * wrappers resolve the instance with GetUnityObjectSelf instead. Lua cannot construct a ListView
 * here; scripts only receive existing ones.
 */
using System;
using LuaInterface;

public class UguiExtensions_ListViewWrap
{
	/// <summary>
	/// Cached once per class load and handed back unchanged by GetClassType.
	/// </summary>
	static Type classType = typeof(global::UguiExtensions.ListView);

	public static void Register(IntPtr L)
	{
		// Each entry maps a Lua-visible name to its static callback; "__eq" goes in the same table
		// as the ordinary methods.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("ChildrenLayoutGroupComplete", ChildrenLayoutGroupComplete),
			new LuaMethod("SetBaseAdapter", SetBaseAdapter),
			new LuaMethod("SetAdapter", SetAdapter),
			new LuaMethod("SetImmediateScrollToTop", SetImmediateScrollToTop),
			new LuaMethod("New", _CreateUguiExtensions_ListView),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		// Each field pairs a getter and a setter callback; LayoutCompeletAction has a null setter,
		// so Lua can read it but has no setter to call.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("upOrLeftArrow", get_upOrLeftArrow, set_upOrLeftArrow),
			new LuaField("bottomOrRightArrow", get_bottomOrRightArrow, set_bottomOrRightArrow),
			new LuaField("canLock", get_canLock, set_canLock),
			new LuaField("LayoutCompeletAction", get_LayoutCompeletAction, null),
			new LuaField("FirstPosition", get_FirstPosition, set_FirstPosition),
		};

		// AbstractListView is passed as the parent type, so this registration covers only the
		// members declared in the two tables above.
		LuaScriptMgr.RegisterLib(L, "UguiExtensions.ListView", typeof(global::UguiExtensions.ListView), regs, fields, typeof(global::UguiExtensions.AbstractListView));
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateUguiExtensions_ListView(IntPtr L)
	{
		// "New" is registered only to report this error, so any Lua attempt to construct the type
		// fails; the 0 says no values are returned.
		LuaDLL.luaL_error(L, "UguiExtensions.ListView class does not have a constructor function");
		return 0;
	}


	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		// One value, the System.Type, is pushed, so the callback reports 1 result.
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_upOrLeftArrow(IntPtr L)
	{
        // Slot 1 holds the object being indexed; the same lookup, cast and error branch are
        // repeated in every accessor below.
        object o = LuaScriptMgr.GetLuaObject(L, 1);

        // A direct cast lets null through to the check below, but a non-null object of another
        // type throws InvalidCastException here rather than producing a Lua error.
        global::UguiExtensions.ListView obj = (global::UguiExtensions.ListView)o;
        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            // The error text depends on what Lua passed: a table that maps to no ListView yields
            // "unknown member name", while nil or any other type yields the "on a nil value"
            // message.
            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name upOrLeftArrow");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index upOrLeftArrow on a nil value");
            }
        }

		// The event object is pushed with PushObject, and the 1 tells Lua one value was returned.
		LuaScriptMgr.PushObject(L, obj.upOrLeftArrow);
        return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_bottomOrRightArrow(IntPtr L)
	{
        object o = LuaScriptMgr.GetLuaObject(L, 1);

        global::UguiExtensions.ListView obj = (global::UguiExtensions.ListView)o;
        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name bottomOrRightArrow");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index bottomOrRightArrow on a nil value");
            }
        }

		LuaScriptMgr.PushObject(L, obj.bottomOrRightArrow);
        return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_canLock(IntPtr L)
	{
        object o = LuaScriptMgr.GetLuaObject(L, 1);

        global::UguiExtensions.ListView obj = (global::UguiExtensions.ListView)o;
        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name canLock");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index canLock on a nil value");
            }
        }

		LuaScriptMgr.PushObject(L, obj.canLock);
        return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_LayoutCompeletAction(IntPtr L)
	{
        object o = LuaScriptMgr.GetLuaObject(L, 1);

        global::UguiExtensions.ListView obj = (global::UguiExtensions.ListView)o;
        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name LayoutCompeletAction");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index LayoutCompeletAction on a nil value");
            }
        }

		// This is the only read path for LayoutCompeletAction, since no setter is registered for
		// it.
		LuaScriptMgr.Push(L, obj.LayoutCompeletAction);
        return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_FirstPosition(IntPtr L)
	{
        object o = LuaScriptMgr.GetLuaObject(L, 1);

        global::UguiExtensions.ListView obj = (global::UguiExtensions.ListView)o;
        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name FirstPosition");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index FirstPosition on a nil value");
            }
        }

		// FirstPosition is pushed as a number through the general Push overload.
		LuaScriptMgr.Push(L, obj.FirstPosition);
        return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_upOrLeftArrow(IntPtr L)
	{
        // Setters validate slot 1 exactly as the getters do before assigning anything.
        object o = LuaScriptMgr.GetLuaObject(L, 1);

        global::UguiExtensions.ListView obj = (global::UguiExtensions.ListView)o;
        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name upOrLeftArrow");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index upOrLeftArrow on a nil value");
            }
        }

        // The assigned value is read from slot 3; slot 2 is never read. It is converted to
        // ScrollUnityEvent by GetNetObject.
        obj.upOrLeftArrow = (global::UguiExtensions.AbstractListView.ScrollUnityEvent)LuaScriptMgr.GetNetObject(L, 3, typeof(global::UguiExtensions.AbstractListView.ScrollUnityEvent));

        return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_bottomOrRightArrow(IntPtr L)
	{
        object o = LuaScriptMgr.GetLuaObject(L, 1);

        global::UguiExtensions.ListView obj = (global::UguiExtensions.ListView)o;
        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name bottomOrRightArrow");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index bottomOrRightArrow on a nil value");
            }
        }

        obj.bottomOrRightArrow = (global::UguiExtensions.AbstractListView.ScrollUnityEvent)LuaScriptMgr.GetNetObject(L, 3, typeof(global::UguiExtensions.AbstractListView.ScrollUnityEvent));

        return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_canLock(IntPtr L)
	{
        object o = LuaScriptMgr.GetLuaObject(L, 1);

        global::UguiExtensions.ListView obj = (global::UguiExtensions.ListView)o;
        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name canLock");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index canLock on a nil value");
            }
        }

        // canLock is converted to the same ScrollUnityEvent type as the two arrow fields.
        obj.canLock = (global::UguiExtensions.AbstractListView.ScrollUnityEvent)LuaScriptMgr.GetNetObject(L, 3, typeof(global::UguiExtensions.AbstractListView.ScrollUnityEvent));

        return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_FirstPosition(IntPtr L)
	{
        object o = LuaScriptMgr.GetLuaObject(L, 1);

        global::UguiExtensions.ListView obj = (global::UguiExtensions.ListView)o;
        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name FirstPosition");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index FirstPosition on a nil value");
            }
        }

        // The Lua number is cast to int, which drops any fraction toward zero: assigning 3.9
        // stores 3, and -1.5 stores -1.
        obj.FirstPosition = (int)LuaScriptMgr.GetNumber(L, 3);

        return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int ChildrenLayoutGroupComplete(IntPtr L)
	{
        // Method wrappers fetch self from slot 1 through GetUnityObjectSelf, passing the Lua type
        // name, instead of using the accessor null check above.
        global::UguiExtensions.ListView obj = (global::UguiExtensions.ListView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UguiExtensions.ListView");
        obj.ChildrenLayoutGroupComplete();
        return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int SetBaseAdapter(IntPtr L)
	{
        global::UguiExtensions.ListView obj = (global::UguiExtensions.ListView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UguiExtensions.ListView");
        // Slot 2 is converted to BaseAdapter; the call returns nothing, so 0 results are reported.
        global::UguiExtensions.BaseAdapter arg0 = (global::UguiExtensions.BaseAdapter)LuaScriptMgr.GetNetObject(L, 2, typeof(global::UguiExtensions.BaseAdapter));
        obj.SetBaseAdapter(arg0);
        return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int SetAdapter(IntPtr L)
	{
        global::UguiExtensions.ListView obj = (global::UguiExtensions.ListView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UguiExtensions.ListView");
        // Same as SetBaseAdapter, except slot 2 is converted to the IAdapter interface.
        global::UguiExtensions.IAdapter arg0 = (global::UguiExtensions.IAdapter)LuaScriptMgr.GetNetObject(L, 2, typeof(global::UguiExtensions.IAdapter));
        obj.SetAdapter(arg0);
        return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int SetImmediateScrollToTop(IntPtr L)
	{
        global::UguiExtensions.ListView obj = (global::UguiExtensions.ListView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UguiExtensions.ListView");
        // Slot 2 is read as a Lua boolean and passed straight through to the ListView.
        System.Boolean arg0 = LuaScriptMgr.GetBoolean(L, 2);
        obj.SetImmediateScrollToTop(arg0);
        return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int Lua_Eq(IntPtr L)
	{
		// The as-casts turn any value that is not a UnityEngine.Object, including nil, into null
		// instead of throwing.
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// Both operands are typed UnityEngine.Object, so Unity's overloaded == decides equality. A
		// destroyed ListView therefore equals nil, and two non-Unity values both become null and
		// compare true.
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
