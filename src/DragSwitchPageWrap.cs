/*
 * Exposes the DragSwitchPage component to Lua. Register builds a table of named method callbacks
 * and a table of property accessors, then passes both to LuaScriptMgr.RegisterLib with
 * MonoBehaviour as the base type. Each callback reads its receiver and arguments from fixed Lua
 * stack slots, calls the component, pushes any result and returns how many values it pushed. The
 * property getters and setters share one guard that turns a missing receiver into a Lua error. The
 * OnSwitchPage setter adapts a Lua function into the component's C# handler, so page switches can
 * call back into script.
 */
using System;
using LuaInterface;

public class DragSwitchPageWrap
{
	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("SetPageCount", SetPageCount),
			new LuaMethod("TrackPageIndex", TrackPageIndex),
			new LuaMethod("onPageSwitch", onPageSwitch),
			new LuaMethod("OnBeginDrag", OnBeginDrag),
			new LuaMethod("OnEndDrag", OnEndDrag),
			new LuaMethod("New", _CreateDragSwitchPage),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		// Each entry pairs a getter with a setter; curPageIndex has a null setter, so Lua can read
		// it but not assign it.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("smoothSpeed", get_smoothSpeed, set_smoothSpeed),
			new LuaField("OnSwitchPage", get_OnSwitchPage, set_OnSwitchPage),
			new LuaField("curPageIndex", get_curPageIndex, null),
		};

		LuaScriptMgr.RegisterLib(L, "DragSwitchPage", typeof(DragSwitchPage), regs, fields, typeof(UnityEngine.MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateDragSwitchPage(IntPtr L)
	{
		// New raises a Lua error whatever the arguments, so the binding gives script no way to
		// construct this component.
		LuaDLL.luaL_error(L, "DragSwitchPage class does not have a constructor function");
		return 0;
	}

	static Type classType = typeof(DragSwitchPage);

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_smoothSpeed(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		// A null receiver passes this cast as null and is handled below; a non-null value of
		// another type makes the cast throw InvalidCastException.
		DragSwitchPage obj = (DragSwitchPage)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			// A table in slot 1 that yielded no object gets the unknown-member message; any other
			// type, such as nil, gets the nil-index message.
			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name smoothSpeed");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index smoothSpeed on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.smoothSpeed);
		return 1;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_OnSwitchPage(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		DragSwitchPage obj = (DragSwitchPage)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name OnSwitchPage");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index OnSwitchPage on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.OnSwitchPage);
		return 1;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_curPageIndex(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		DragSwitchPage obj = (DragSwitchPage)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name curPageIndex");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index curPageIndex on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.curPageIndex);
		return 1;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_smoothSpeed(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		DragSwitchPage obj = (DragSwitchPage)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name smoothSpeed");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index smoothSpeed on a nil value");
			}
		}

		// The new value is read from slot 3, and slot 2 is not read; the number is narrowed to
		// float before assignment.
		obj.smoothSpeed = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_OnSwitchPage(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		DragSwitchPage obj = (DragSwitchPage)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name OnSwitchPage");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index OnSwitchPage on a nil value");
			}
		}

		// The value's Lua type picks the conversion: a Lua function is wrapped below, and anything
		// else is converted by GetNetObject to the SwitchPageHandler delegate type.
		LuaTypes funcType = LuaDLL.lua_type(L, 3);

		if (funcType != LuaTypes.LUA_TFUNCTION)
		{
			 obj.OnSwitchPage = (DragSwitchPage.SwitchPageHandler)LuaScriptMgr.GetNetObject(L, 3, typeof(DragSwitchPage.SwitchPageHandler));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.ToLuaFunction(L, 3);
			// The lambda captures func and the L of this setter call. Each page switch pushes the
			// int argument onto that state and runs the function with one argument, with
			// BeginPCall recording the stack top that PCall and EndPCall use.
			obj.OnSwitchPage = (int param0)=>
			{
				int top = func.BeginPCall();
				LuaScriptMgr.Push(L, param0);
				func.PCall(top, 1);
				func.EndPCall(top);
			};
		}

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetPageCount(IntPtr L)
	{
		// GetUnityObjectSelf resolves the receiver in slot 1. The int casts on slots 2 and 3
		// truncate toward zero, so 4.9 becomes 4.
		DragSwitchPage obj = (DragSwitchPage)LuaScriptMgr.GetUnityObjectSelf(L, 1, "DragSwitchPage");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 3);
		obj.SetPageCount(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int TrackPageIndex(IntPtr L)
	{
		DragSwitchPage obj = (DragSwitchPage)LuaScriptMgr.GetUnityObjectSelf(L, 1, "DragSwitchPage");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		obj.TrackPageIndex(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int onPageSwitch(IntPtr L)
	{
		DragSwitchPage obj = (DragSwitchPage)LuaScriptMgr.GetUnityObjectSelf(L, 1, "DragSwitchPage");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		obj.onPageSwitch(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnBeginDrag(IntPtr L)
	{
		DragSwitchPage obj = (DragSwitchPage)LuaScriptMgr.GetUnityObjectSelf(L, 1, "DragSwitchPage");
		// The pointer data in slot 2 is fetched as a .NET PointerEventData object, so script can
		// forward drag events to the component.
		UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)LuaScriptMgr.GetNetObject(L, 2, typeof(UnityEngine.EventSystems.PointerEventData));
		obj.OnBeginDrag(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnEndDrag(IntPtr L)
	{
		DragSwitchPage obj = (DragSwitchPage)LuaScriptMgr.GetUnityObjectSelf(L, 1, "DragSwitchPage");
		UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)LuaScriptMgr.GetNetObject(L, 2, typeof(UnityEngine.EventSystems.PointerEventData));
		obj.OnEndDrag(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		// The as casts turn any non-Unity value into null, so two such values compare equal. The
		// == is UnityEngine.Object's overloaded equality, so a destroyed object also compares
		// equal to null.
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
