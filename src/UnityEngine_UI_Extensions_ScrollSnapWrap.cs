/*
 * Exposes the ScrollSnap UI component to Lua scripts through the LuaInterface binding layer.
 * Register builds one table of method callbacks and one table of field getter and setter pairs,
 * then hands both to LuaScriptMgr.RegisterLib under the Lua name
 * "UnityEngine.UI.Extensions.ScrollSnap" with MonoBehaviour as the parent type. Each callback
 * follows the Lua C function shape: it reads its arguments from the stack L, casts the target to
 * ScrollSnap, does one member access or call, pushes any result and returns the number of values
 * pushed. Getters and setters find the target at slot 1, while method callbacks find it as the
 * self argument.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using LuaInterface;

/// <summary>
/// Holds only static callbacks and the shared classType field, so nothing here keeps per-instance
/// state between Lua calls.
/// </summary>
public class UnityEngine_UI_Extensions_ScrollSnapWrap 
{	
	/// <summary>
	/// Called with the Lua state to install the binding. Every name in regs and fields becomes
	/// visible to scripts, so renaming an entry changes the script-facing API even when the C#
	/// member keeps its name.
	/// </summary>
	public static void Register(System.IntPtr L) 
	{
		// "New" maps to a callback that only raises an error. "__eq" is the Lua equality
		// metamethod, so Lua's == on two of these values runs Lua_Eq instead of comparing
		// references.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("UpdateListItemsSize", UpdateListItemsSize),
            new LuaMethod("UpdateListItemPositions", UpdateListItemPositions),
            new LuaMethod("ResetPage", ResetPage),
            new LuaMethod("NextScreen", NextScreen),
            new LuaMethod("PreviousScreen", PreviousScreen),
            new LuaMethod("CurrentPage", CurrentPage),
            new LuaMethod("OnBeginDrag", OnBeginDrag),
            new LuaMethod("OnEndDrag", OnEndDrag),
            new LuaMethod("OnDrag", OnDrag),
            new LuaMethod("GotoPage", GotoPage),
            new LuaMethod("New", _CreateUnityEngine_UI_Extensions_ScrollSnap),
			new LuaMethod("GetClassType", GetClassType),			
			new LuaMethod("__eq", Lua_Eq),
		};
		
		// Each entry pairs a getter and a setter for one public member of ScrollSnap. The Lua-side
		// names match the component's member names exactly, spelling included, so scripts must use
		// them as written.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("direction", get_direction, set_direction),
			new LuaField("nextButton", get_nextButton, set_nextButton),
			new LuaField("prevButton", get_prevButton, set_prevButton),
			new LuaField("pageTipText", get_pageTipText, set_pageTipText),
			new LuaField("itemsVisibleAtOnce", get_itemsVisibleAtOnce, set_itemsVisibleAtOnce),
			new LuaField("autoLayoutItems", get_autoLayoutItems, set_autoLayoutItems),
			new LuaField("linkScrolbarSteps", get_linkScrolbarSteps, set_linkScrolbarSteps),
			new LuaField("linkScrolrectScrollSensitivity", get_linkScrolrectScrollSensitivity, set_linkScrolrectScrollSensitivity),
			new LuaField("ScrollVelocity", get_ScrollVelocity, set_ScrollVelocity),
			new LuaField("useFastSwipe", get_useFastSwipe, set_useFastSwipe),
			new LuaField("fastSwipeThreshold", get_fastSwipeThreshold, set_fastSwipeThreshold),
			new LuaField("fastSwipeTarget", get_fastSwipeTarget, set_fastSwipeTarget),
		};

		// The same regs and fields arrays and the classType value describe the one Lua library.
		// MonoBehaviour is passed as the parent type argument.
		LuaScriptMgr.RegisterLib(L, "UnityEngine.UI.Extensions.ScrollSnap", typeof(UnityEngine.UI.Extensions.ScrollSnap), regs, fields, typeof(MonoBehaviour));
	}
	
	/// <summary>
	/// MonoPInvokeCallback marks the static method as callable from native code. AOT builds need
	/// this for delegates that the Lua runtime invokes.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateUnityEngine_UI_Extensions_ScrollSnap(System.IntPtr L) 
	{
		// luaL_error raises a Lua error carrying this message, so a script calling New gets an
		// error instead of a component.
		LuaDLL.luaL_error(L, "UnityEngine.UI.Extensions.ScrollSnap class does not have a constructor function");
		return 0;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(System.IntPtr L)
	{
		// Pushes the cached System.Type from classType as the single return value.
		LuaScriptMgr.Push(L, classType);
		return 1;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_direction(System.IntPtr L) 
	{
		// In a field read the Lua runtime passes the indexed value at slot 1 and the key at slot
		// 2, so only slot 1 is needed here. The direct cast throws if slot 1 holds a .NET object
		// of another type, and yields null when slot 1 has no mapped object.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
        UnityEngine.UI.Extensions.ScrollSnap obj = (UnityEngine.UI.Extensions.ScrollSnap)o;
		if(obj == null)
		{
			// The Lua type of slot 1 picks the error text. A table there produces "unknown member
			// name", and anything else, nil included, produces "attempt to index ... on a nil
			// value".
			LuaTypes types = LuaDLL.lua_type(L, 1);
			
			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name direction");
			else
				LuaDLL.luaL_error(L, "attempt to index direction on a nil value");
		}
		
		// Pushes the enum value of direction and returns 1, the count of values left for Lua.
		LuaScriptMgr.Push(L, obj.direction);		
		return 1;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_nextButton(System.IntPtr L) 
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
        UnityEngine.UI.Extensions.ScrollSnap obj = (UnityEngine.UI.Extensions.ScrollSnap)o;
		if(obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
			
			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name nextButton");
			else
				LuaDLL.luaL_error(L, "attempt to index nextButton on a nil value");
		}
		
		// Pushes the Button reference held in nextButton. The Unity object goes back to Lua
		// through the same Push path used for other values.
		LuaScriptMgr.Push(L, obj.nextButton);		
		return 1;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_prevButton(System.IntPtr L) 
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
        UnityEngine.UI.Extensions.ScrollSnap obj = (UnityEngine.UI.Extensions.ScrollSnap)o;
		if(obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
			
			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name prevButton");
			else
				LuaDLL.luaL_error(L, "attempt to index prevButton on a nil value");
		}
		
		// Pushes the Button reference held in prevButton.
		LuaScriptMgr.Push(L, obj.prevButton);		
		return 1;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_pageTipText(System.IntPtr L) 
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
        UnityEngine.UI.Extensions.ScrollSnap obj = (UnityEngine.UI.Extensions.ScrollSnap)o;
		if(obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
			
			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name pageTipText");
			else
				LuaDLL.luaL_error(L, "attempt to index pageTipText on a nil value");
		}
		
		// Pushes the Text component held in pageTipText.
		LuaScriptMgr.Push(L, obj.pageTipText);		
		return 1;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_itemsVisibleAtOnce(System.IntPtr L) 
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
        UnityEngine.UI.Extensions.ScrollSnap obj = (UnityEngine.UI.Extensions.ScrollSnap)o;
		if(obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
			
			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name itemsVisibleAtOnce");
			else
				LuaDLL.luaL_error(L, "attempt to index itemsVisibleAtOnce on a nil value");
		}
		
		// itemsVisibleAtOnce is an int and reaches Lua as a number.
		LuaScriptMgr.Push(L, obj.itemsVisibleAtOnce);		
		return 1;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_autoLayoutItems(System.IntPtr L) 
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
        UnityEngine.UI.Extensions.ScrollSnap obj = (UnityEngine.UI.Extensions.ScrollSnap)o;
		if(obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
			
			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name autoLayoutItems");
			else
				LuaDLL.luaL_error(L, "attempt to index autoLayoutItems on a nil value");
		}
		
		// autoLayoutItems is pushed as a Lua boolean.
		LuaScriptMgr.Push(L, obj.autoLayoutItems);		
		return 1;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_linkScrolbarSteps(System.IntPtr L) 
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
        UnityEngine.UI.Extensions.ScrollSnap obj = (UnityEngine.UI.Extensions.ScrollSnap)o;
		if(obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
			
			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name linkScrolbarSteps");
			else
				LuaDLL.luaL_error(L, "attempt to index linkScrolbarSteps on a nil value");
		}
		
		// linkScrolbarSteps is pushed as a Lua boolean.
		LuaScriptMgr.Push(L, obj.linkScrolbarSteps);		
		return 1;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_linkScrolrectScrollSensitivity(System.IntPtr L) 
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
        UnityEngine.UI.Extensions.ScrollSnap obj = (UnityEngine.UI.Extensions.ScrollSnap)o;
		if(obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
			
			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name linkScrolrectScrollSensitivity");
			else
				LuaDLL.luaL_error(L, "attempt to index linkScrolrectScrollSensitivity on a nil value");
		}
		
		// linkScrolrectScrollSensitivity is pushed as a Lua boolean.
		LuaScriptMgr.Push(L, obj.linkScrolrectScrollSensitivity);		
		return 1;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ScrollVelocity(System.IntPtr L) 
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
        UnityEngine.UI.Extensions.ScrollSnap obj = (UnityEngine.UI.Extensions.ScrollSnap)o;
		if(obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
			
			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name ScrollVelocity");
			else
				LuaDLL.luaL_error(L, "attempt to index ScrollVelocity on a nil value");
		}
		
		// ScrollVelocity is a float and reaches Lua as a number.
		LuaScriptMgr.Push(L, obj.ScrollVelocity);		
		return 1;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_useFastSwipe(System.IntPtr L) 
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
        UnityEngine.UI.Extensions.ScrollSnap obj = (UnityEngine.UI.Extensions.ScrollSnap)o;
		if(obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
			
			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name useFastSwipe");
			else
				LuaDLL.luaL_error(L, "attempt to index useFastSwipe on a nil value");
		}
		
		// useFastSwipe is pushed as a Lua boolean.
		LuaScriptMgr.Push(L, obj.useFastSwipe);		
		return 1;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_fastSwipeThreshold(System.IntPtr L) 
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
        UnityEngine.UI.Extensions.ScrollSnap obj = (UnityEngine.UI.Extensions.ScrollSnap)o;
		if(obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
			
			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name fastSwipeThreshold");
			else
				LuaDLL.luaL_error(L, "attempt to index fastSwipeThreshold on a nil value");
		}
		
		// fastSwipeThreshold is an int and reaches Lua as a number.
		LuaScriptMgr.Push(L, obj.fastSwipeThreshold);		
		return 1;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_fastSwipeTarget(System.IntPtr L) 
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
        UnityEngine.UI.Extensions.ScrollSnap obj = (UnityEngine.UI.Extensions.ScrollSnap)o;
		if(obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
			
			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name fastSwipeTarget");
			else
				LuaDLL.luaL_error(L, "attempt to index fastSwipeTarget on a nil value");
		}
		
		// fastSwipeTarget is an int and reaches Lua as a number.
		LuaScriptMgr.Push(L, obj.fastSwipeTarget);		
		return 1;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_direction(System.IntPtr L) 
	{
		// Field assignment follows the Lua __newindex layout: slot 1 is the object, slot 2 the key
		// and slot 3 the new value. Every setter here therefore reads the value from slot 3.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
        UnityEngine.UI.Extensions.ScrollSnap obj = (UnityEngine.UI.Extensions.ScrollSnap)o;
		if(obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
			
			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name direction");
			else
				LuaDLL.luaL_error(L, "attempt to index direction on a nil value");
		}
		
		// GetNetObject fetches slot 3 as a ScrollDirection and the result is unboxed into the
		// enum. A value of another type fails at this cast.
		obj.direction = (UnityEngine.UI.Extensions.ScrollSnap.ScrollDirection)LuaScriptMgr.GetNetObject(L, 3, typeof(UnityEngine.UI.Extensions.ScrollSnap.ScrollDirection));		
		return 0;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_nextButton(System.IntPtr L) 
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
        UnityEngine.UI.Extensions.ScrollSnap obj = (UnityEngine.UI.Extensions.ScrollSnap)o;
		if(obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
			
			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name nextButton");
			else
				LuaDLL.luaL_error(L, "attempt to index nextButton on a nil value");
		}
		
		// GetUnityObject reads slot 3 as a Button, the Unity-object path for fields that hold
		// components.
		obj.nextButton = (UnityEngine.UI.Button)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.UI.Button));		
		return 0;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_prevButton(System.IntPtr L) 
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
        UnityEngine.UI.Extensions.ScrollSnap obj = (UnityEngine.UI.Extensions.ScrollSnap)o;
		if(obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
			
			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name prevButton");
			else
				LuaDLL.luaL_error(L, "attempt to index prevButton on a nil value");
		}
		
		// prevButton is assigned from slot 3 through the same Unity-object path as nextButton.
		obj.prevButton = (UnityEngine.UI.Button)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.UI.Button));		
		return 0;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_pageTipText(System.IntPtr L) 
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
        UnityEngine.UI.Extensions.ScrollSnap obj = (UnityEngine.UI.Extensions.ScrollSnap)o;
		if(obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
			
			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name pageTipText");
			else
				LuaDLL.luaL_error(L, "attempt to index pageTipText on a nil value");
		}
		
		// pageTipText takes a Text component from slot 3.
		obj.pageTipText = (UnityEngine.UI.Text)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.UI.Text));		
		return 0;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_itemsVisibleAtOnce(System.IntPtr L) 
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
        UnityEngine.UI.Extensions.ScrollSnap obj = (UnityEngine.UI.Extensions.ScrollSnap)o;
		if(obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
			
			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name itemsVisibleAtOnce");
			else
				LuaDLL.luaL_error(L, "attempt to index itemsVisibleAtOnce on a nil value");
		}
		
		// The cast to int truncates toward zero. A script assigning 2.9 stores 2, and -1.5 stores
		// -1.
		obj.itemsVisibleAtOnce = (int)LuaScriptMgr.GetNumber(L, 3);		
		return 0;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_autoLayoutItems(System.IntPtr L) 
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
        UnityEngine.UI.Extensions.ScrollSnap obj = (UnityEngine.UI.Extensions.ScrollSnap)o;
		if(obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
			
			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name autoLayoutItems");
			else
				LuaDLL.luaL_error(L, "attempt to index autoLayoutItems on a nil value");
		}
		
		// GetBoolean converts slot 3 into the bool that autoLayoutItems stores.
		obj.autoLayoutItems = LuaScriptMgr.GetBoolean(L, 3);		
		return 0;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_linkScrolbarSteps(System.IntPtr L) 
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
        UnityEngine.UI.Extensions.ScrollSnap obj = (UnityEngine.UI.Extensions.ScrollSnap)o;
		if(obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
			
			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name linkScrolbarSteps");
			else
				LuaDLL.luaL_error(L, "attempt to index linkScrolbarSteps on a nil value");
		}
		
		// linkScrolbarSteps is assigned the bool read from slot 3.
		obj.linkScrolbarSteps = LuaScriptMgr.GetBoolean(L, 3);		
		return 0;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_linkScrolrectScrollSensitivity(System.IntPtr L) 
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
        UnityEngine.UI.Extensions.ScrollSnap obj = (UnityEngine.UI.Extensions.ScrollSnap)o;
		if(obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
			
			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name linkScrolrectScrollSensitivity");
			else
				LuaDLL.luaL_error(L, "attempt to index linkScrolrectScrollSensitivity on a nil value");
		}
		
		// linkScrolrectScrollSensitivity is assigned the bool read from slot 3.
		obj.linkScrolrectScrollSensitivity = LuaScriptMgr.GetBoolean(L, 3);		
		return 0;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_ScrollVelocity(System.IntPtr L) 
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
        UnityEngine.UI.Extensions.ScrollSnap obj = (UnityEngine.UI.Extensions.ScrollSnap)o;
		if(obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
			
			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name ScrollVelocity");
			else
				LuaDLL.luaL_error(L, "attempt to index ScrollVelocity on a nil value");
		}
		
		// The Lua number is narrowed to float, so digits beyond float precision are dropped.
		obj.ScrollVelocity = (float)LuaScriptMgr.GetNumber(L, 3);		
		return 0;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_useFastSwipe(System.IntPtr L) 
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
        UnityEngine.UI.Extensions.ScrollSnap obj = (UnityEngine.UI.Extensions.ScrollSnap)o;
		if(obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
			
			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name useFastSwipe");
			else
				LuaDLL.luaL_error(L, "attempt to index useFastSwipe on a nil value");
		}
		
		// useFastSwipe is assigned the bool read from slot 3.
		obj.useFastSwipe = LuaScriptMgr.GetBoolean(L, 3);		
		return 0;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_fastSwipeThreshold(System.IntPtr L) 
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
        UnityEngine.UI.Extensions.ScrollSnap obj = (UnityEngine.UI.Extensions.ScrollSnap)o;
		if(obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
			
			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name fastSwipeThreshold");
			else
				LuaDLL.luaL_error(L, "attempt to index fastSwipeThreshold on a nil value");
		}
		
		// Truncated to int like the other integer setters. Setting 30.8 stores 30.
		obj.fastSwipeThreshold = (int)LuaScriptMgr.GetNumber(L, 3);		
		return 0;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_fastSwipeTarget(System.IntPtr L) 
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
        UnityEngine.UI.Extensions.ScrollSnap obj = (UnityEngine.UI.Extensions.ScrollSnap)o;
		if(obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
			
			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name fastSwipeTarget");
			else
				LuaDLL.luaL_error(L, "attempt to index fastSwipeTarget on a nil value");
		}
		
		// Truncated to int. Setting 4.99 stores 4.
		obj.fastSwipeTarget = (int)LuaScriptMgr.GetNumber(L, 3);		
		return 0;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int UpdateListItemsSize(System.IntPtr L) 
	{
		// With colon syntax, as in snap:UpdateListItemsSize(), Lua passes the component as the
		// first argument. GetUnityObjectSelf reads it from slot 1, given the type name string.
		UnityEngine.UI.Extensions.ScrollSnap obj = (UnityEngine.UI.Extensions.ScrollSnap)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UnityEngine.UI.Extensions.ScrollSnap");
		
		// Takes no arguments and pushes nothing, so the callback returns 0.
		obj.UpdateListItemsSize();

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int UpdateListItemPositions(System.IntPtr L)
    {
        UnityEngine.UI.Extensions.ScrollSnap obj = (UnityEngine.UI.Extensions.ScrollSnap)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UnityEngine.UI.Extensions.ScrollSnap");

        // Same shape as UpdateListItemsSize: self from slot 1, no arguments, no results.
        obj.UpdateListItemPositions();

        return 0;
    }
    
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int ResetPage(System.IntPtr L)
    {
        UnityEngine.UI.Extensions.ScrollSnap obj = (UnityEngine.UI.Extensions.ScrollSnap)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UnityEngine.UI.Extensions.ScrollSnap");

        // Resets the page on the component. No value goes back to Lua.
        obj.ResetPage();

        return 0;
    }
    
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int NextScreen(System.IntPtr L)
    {
        UnityEngine.UI.Extensions.ScrollSnap obj = (UnityEngine.UI.Extensions.ScrollSnap)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UnityEngine.UI.Extensions.ScrollSnap");

        // Moves to the next screen. The callback returns 0 because nothing is pushed.
        obj.NextScreen();

        return 0;
    }
    
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int PreviousScreen(System.IntPtr L)
    {
        UnityEngine.UI.Extensions.ScrollSnap obj = (UnityEngine.UI.Extensions.ScrollSnap)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UnityEngine.UI.Extensions.ScrollSnap");

        // Moves to the previous screen. No value is pushed, so the callback returns 0.
        obj.PreviousScreen();

        return 0;
    }
    
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CurrentPage(System.IntPtr L) 
	{
		UnityEngine.UI.Extensions.ScrollSnap obj = (UnityEngine.UI.Extensions.ScrollSnap)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UnityEngine.UI.Extensions.ScrollSnap");
		
		// The int returned by CurrentPage is pushed as one Lua number, so the callback returns 1.
		int o = obj.CurrentPage();
		
		LuaScriptMgr.Push(L, o);
		return 1;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnBeginDrag(System.IntPtr L) 
	{
		UnityEngine.UI.Extensions.ScrollSnap obj = (UnityEngine.UI.Extensions.ScrollSnap)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UnityEngine.UI.Extensions.ScrollSnap");
		
		// PointerEventData is a plain .NET event object, not a UnityEngine.Object, so it is
		// fetched from slot 2 with GetNetObject instead of the Unity-object getter.
		UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)LuaScriptMgr.GetNetObject(L, 2, typeof(UnityEngine.EventSystems.PointerEventData));
		
		// Forwards the pointer data to the component's begin-drag handler, letting scripts drive
		// the drag from Lua.
		obj.OnBeginDrag(arg0);

		return 0;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnEndDrag(System.IntPtr L) 
	{
		UnityEngine.UI.Extensions.ScrollSnap obj = (UnityEngine.UI.Extensions.ScrollSnap)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UnityEngine.UI.Extensions.ScrollSnap");
		
		UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)LuaScriptMgr.GetNetObject(L, 2, typeof(UnityEngine.EventSystems.PointerEventData));
		
		// Forwards the same kind of pointer data from slot 2 to the end-drag handler.
		obj.OnEndDrag(arg0);

		return 0;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnDrag(System.IntPtr L) 
	{
		UnityEngine.UI.Extensions.ScrollSnap obj = (UnityEngine.UI.Extensions.ScrollSnap)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UnityEngine.UI.Extensions.ScrollSnap");
		
		UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)LuaScriptMgr.GetNetObject(L, 2, typeof(UnityEngine.EventSystems.PointerEventData));
		
		// Forwards slot 2's pointer data to the per-move drag handler.
		obj.OnDrag(arg0);

		return 0;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GotoPage(System.IntPtr L) 
	{
		UnityEngine.UI.Extensions.ScrollSnap obj = (UnityEngine.UI.Extensions.ScrollSnap)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UnityEngine.UI.Extensions.ScrollSnap");
		
		// The page index comes from slot 2 and is truncated like the int setters. A call
		// snap:GotoPage(3.7, true) passes page 3 and true.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		// The flag comes from slot 3 and is passed through unchanged as the second argument to
		// GotoPage.
		bool arg1 = LuaScriptMgr.GetBoolean(L, 3);
		
		obj.GotoPage(arg0, arg1);

		return 0;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(System.IntPtr L) 
	{
		// The as casts turn any argument that is not a UnityEngine.Object into null instead of
		// throwing.
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// This uses UnityEngine.Object's overloaded ==, so a destroyed object compares equal to
		// null. Two values that both cast to null also compare equal.
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
	
	/// <summary>
	/// Initialized once for the type. GetClassType returns it, and Register passes it to
	/// RegisterLib.
	/// </summary>
	static System.Type classType = typeof(UnityEngine.UI.Extensions.ScrollSnap);
}
