/*
 * Exposes the WrapChildrenFitter UI layout component to Lua scripts through the LuaInterface
 * binding layer. Register builds one table of callable methods and one of property accessors, then
 * hands both to LuaScriptMgr.RegisterLib under a dotted library name. Each static callback reads
 * its arguments from the Lua stack L, acts on the component instance, pushes any result and
 * returns how many values it pushed. Property getters take the instance from stack slot 1, setters
 * take the instance from slot 1 and the new value from slot 3, and method calls take the instance
 * as self in slot 1. Lua code cannot create the component through this binding, so it must work
 * with existing instances.
 */
using LuaInterface;

/// <summary>
/// Holds no per-instance state; apart from the cached classType, everything here is a stateless
/// static callback driven by the Lua stack.
/// </summary>
public class UguiExtensions_WrapChildrenFitterWrap
{
	/// <summary>
	/// Must run on a Lua state before scripts can reach these names on it; it only builds the
	/// tables and passes them to RegisterLib.
	/// </summary>
	public static void Register(System.IntPtr L)
	{
		// The string on the left of each entry is the name Lua sees. "New" is bound to a callback
		// that always raises an error, and "__eq" is Lua's metamethod for ==, so comparing two
		// wrapped instances in Lua runs Lua_Eq.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("SetLayoutHorizontal", SetLayoutHorizontal),
			new LuaMethod("SetLayoutVertical", SetLayoutVertical),
			new LuaMethod("CalculateLayoutInputHorizontal", CalculateLayoutInputHorizontal),
			new LuaMethod("CalculateLayoutInputVertical", CalculateLayoutInputVertical),
			new LuaMethod("New", _CreateUguiExtensions_WrapChildrenFitter),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		// Each entry pairs a Lua-visible property name with a getter and a setter. Exposing
		// another member of the component therefore needs a get_ and a set_ callback plus a line
		// here.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("limitPadding", get_limitPadding, set_limitPadding),
			new LuaField("horizontalFit", get_horizontalFit, set_horizontalFit),
			new LuaField("verticalFit", get_verticalFit, set_verticalFit),
			new LuaField("selfSizeWidthRatio", get_selfSizeWidthRatio, set_selfSizeWidthRatio),
			new LuaField("selfSizeHeightRatio", get_selfSizeHeightRatio, set_selfSizeHeightRatio),
			new LuaField("fixedSize", get_fixedSize, set_fixedSize),
			new LuaField("maxWidthRatio", get_maxWidthRatio, set_maxWidthRatio),
			new LuaField("minWidthRatio", get_minWidthRatio, set_minWidthRatio),
			new LuaField("maxHeightRatio", get_maxHeightRatio, set_maxHeightRatio),
			new LuaField("minHeightRatio", get_minHeightRatio, set_minHeightRatio),
			new LuaField("layoutGroupComplete", get_layoutGroupComplete, set_layoutGroupComplete),
			new LuaField("needRecalculate", get_needRecalculate, set_needRecalculate),
		};

		// Passes the CLR type of the component and names UnityEngine.UI.LayoutGroup as its base
		// type.
		LuaScriptMgr.RegisterLib(L, "UguiExtensions.WrapChildrenFitter", typeof(UguiExtensions.WrapChildrenFitter), regs, fields, typeof(UnityEngine.UI.LayoutGroup));
	}

	/// <summary>
	/// MonoPInvokeCallback marks a static method as callable from native code. Ahead-of-time
	/// platforms such as IL2CPP need this on every callback handed to Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateUguiExtensions_WrapChildrenFitter(System.IntPtr L)
	{
		LuaDLL.luaL_error(L, "UguiExtensions.WrapChildrenFitter class does not have a constructor function");
		// In the Lua C API, luaL_error does not return normally, so this return only satisfies the
		// C# compiler.
		return 0;
	}

	/// <summary>
	/// Cached once per AppDomain; GetClassType pushes this System.Type so Lua can pass it to APIs
	/// that expect a type.
	/// </summary>
	static System.Type classType = typeof(UguiExtensions.WrapChildrenFitter);


	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(System.IntPtr L)
	{
		// Returning 1 tells Lua that one value, the Type object, is on the stack as the result.
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_limitPadding(System.IntPtr L)
	{
		// Slot 1 holds the receiver. If it maps to an object of another CLR type, the explicit
		// cast throws InvalidCastException before the null check runs.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UguiExtensions.WrapChildrenFitter v = (UguiExtensions.WrapChildrenFitter)o;

		// A null here has two causes. If slot 1 is a Lua table, the access came through a table
		// such as the library table and not an instance, so the error reports an unknown member.
		// Otherwise the receiver was nil or unresolved.
		if (v == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name limitPadding");
			else
				LuaDLL.luaL_error(L, "attempt to index limitPadding on a nil value");
		}

		// limitPadding is a RectOffset, which is a reference type (see its setter), so it goes
		// through the generic PushObject. The value-typed properties below use typed Push
		// overloads.
		LuaScriptMgr.PushObject(L, v.limitPadding);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_horizontalFit(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UguiExtensions.WrapChildrenFitter v = (UguiExtensions.WrapChildrenFitter)o;

		if (v == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name horizontalFit");
			else
				LuaDLL.luaL_error(L, "attempt to index horizontalFit on a nil value");
		}

		// horizontalFit is the FitMode enum, which is why its setter casts to FitMode. The Push
		// overload is chosen from the static type of the field.
		LuaScriptMgr.Push(L, v.horizontalFit);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_verticalFit(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UguiExtensions.WrapChildrenFitter v = (UguiExtensions.WrapChildrenFitter)o;

		if (v == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name verticalFit");
			else
				LuaDLL.luaL_error(L, "attempt to index verticalFit on a nil value");
		}

		LuaScriptMgr.Push(L, v.verticalFit);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_selfSizeWidthRatio(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UguiExtensions.WrapChildrenFitter v = (UguiExtensions.WrapChildrenFitter)o;

		if (v == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name selfSizeWidthRatio");
			else
				LuaDLL.luaL_error(L, "attempt to index selfSizeWidthRatio on a nil value");
		}

		// selfSizeWidthRatio holds a SelfSizeRatioMode enum value, not a number, despite the
		// "Ratio" in its name.
		LuaScriptMgr.Push(L, v.selfSizeWidthRatio);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_selfSizeHeightRatio(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UguiExtensions.WrapChildrenFitter v = (UguiExtensions.WrapChildrenFitter)o;

		if (v == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name selfSizeHeightRatio");
			else
				LuaDLL.luaL_error(L, "attempt to index selfSizeHeightRatio on a nil value");
		}

		LuaScriptMgr.Push(L, v.selfSizeHeightRatio);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_fixedSize(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UguiExtensions.WrapChildrenFitter v = (UguiExtensions.WrapChildrenFitter)o;

		if (v == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name fixedSize");
			else
				LuaDLL.luaL_error(L, "attempt to index fixedSize on a nil value");
		}

		// fixedSize is a Vector2, as shown by its setter reading it with GetVector2.
		LuaScriptMgr.Push(L, v.fixedSize);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_maxWidthRatio(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UguiExtensions.WrapChildrenFitter v = (UguiExtensions.WrapChildrenFitter)o;

		if (v == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name maxWidthRatio");
			else
				LuaDLL.luaL_error(L, "attempt to index maxWidthRatio on a nil value");
		}

		// The four min/max ratio getters push floats, which reach Lua as plain numbers.
		LuaScriptMgr.Push(L, v.maxWidthRatio);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_minWidthRatio(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UguiExtensions.WrapChildrenFitter v = (UguiExtensions.WrapChildrenFitter)o;

		if (v == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name minWidthRatio");
			else
				LuaDLL.luaL_error(L, "attempt to index minWidthRatio on a nil value");
		}

		LuaScriptMgr.Push(L, v.minWidthRatio);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_maxHeightRatio(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UguiExtensions.WrapChildrenFitter v = (UguiExtensions.WrapChildrenFitter)o;

		if (v == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name maxHeightRatio");
			else
				LuaDLL.luaL_error(L, "attempt to index maxHeightRatio on a nil value");
		}

		LuaScriptMgr.Push(L, v.maxHeightRatio);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_minHeightRatio(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UguiExtensions.WrapChildrenFitter v = (UguiExtensions.WrapChildrenFitter)o;

		if (v == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name minHeightRatio");
			else
				LuaDLL.luaL_error(L, "attempt to index minHeightRatio on a nil value");
		}

		LuaScriptMgr.Push(L, v.minHeightRatio);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_layoutGroupComplete(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UguiExtensions.WrapChildrenFitter v = (UguiExtensions.WrapChildrenFitter)o;

		if (v == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name layoutGroupComplete");
			else
				LuaDLL.luaL_error(L, "attempt to index layoutGroupComplete on a nil value");
		}

		// layoutGroupComplete is a UnityEvent and so a reference type; pushing it lets Lua code
		// reach the event object held by the component.
		LuaScriptMgr.PushObject(L, v.layoutGroupComplete);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_needRecalculate(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UguiExtensions.WrapChildrenFitter v = (UguiExtensions.WrapChildrenFitter)o;

		if (v == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name needRecalculate");
			else
				LuaDLL.luaL_error(L, "attempt to index needRecalculate on a nil value");
		}

		// needRecalculate is a bool and reaches Lua as a boolean.
		LuaScriptMgr.Push(L, v.needRecalculate);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_limitPadding(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UguiExtensions.WrapChildrenFitter v = (UguiExtensions.WrapChildrenFitter)o;

		if (v == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name limitPadding");
			else
				LuaDLL.luaL_error(L, "attempt to index limitPadding on a nil value");
		}

		// Setters read the new value from slot 3 and never read slot 2. GetNetObject is given the
		// expected type, and the cast to RectOffset throws if the stored object is of another
		// type.
		v.limitPadding = (UnityEngine.RectOffset)LuaScriptMgr.GetNetObject(L, 3, typeof(UnityEngine.RectOffset));
		// Returning 0 means the setter leaves no result values for Lua.
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_horizontalFit(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UguiExtensions.WrapChildrenFitter v = (UguiExtensions.WrapChildrenFitter)o;

		if (v == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name horizontalFit");
			else
				LuaDLL.luaL_error(L, "attempt to index horizontalFit on a nil value");
		}

		// Casting the object returned by GetNetObject unboxes it, and that succeeds only for a
		// boxed FitMode. A boxed int or another enum type throws here.
		v.horizontalFit = (UguiExtensions.WrapChildrenFitter.FitMode)LuaScriptMgr.GetNetObject(L, 3, typeof(UguiExtensions.WrapChildrenFitter.FitMode));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_verticalFit(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UguiExtensions.WrapChildrenFitter v = (UguiExtensions.WrapChildrenFitter)o;

		if (v == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name verticalFit");
			else
				LuaDLL.luaL_error(L, "attempt to index verticalFit on a nil value");
		}

		v.verticalFit = (UguiExtensions.WrapChildrenFitter.FitMode)LuaScriptMgr.GetNetObject(L, 3, typeof(UguiExtensions.WrapChildrenFitter.FitMode));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_selfSizeWidthRatio(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UguiExtensions.WrapChildrenFitter v = (UguiExtensions.WrapChildrenFitter)o;

		if (v == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name selfSizeWidthRatio");
			else
				LuaDLL.luaL_error(L, "attempt to index selfSizeWidthRatio on a nil value");
		}

		// Same unboxing rule as the FitMode setters, but for SelfSizeRatioMode.
		v.selfSizeWidthRatio = (UguiExtensions.WrapChildrenFitter.SelfSizeRatioMode)LuaScriptMgr.GetNetObject(L, 3, typeof(UguiExtensions.WrapChildrenFitter.SelfSizeRatioMode));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_selfSizeHeightRatio(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UguiExtensions.WrapChildrenFitter v = (UguiExtensions.WrapChildrenFitter)o;

		if (v == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name selfSizeHeightRatio");
			else
				LuaDLL.luaL_error(L, "attempt to index selfSizeHeightRatio on a nil value");
		}

		v.selfSizeHeightRatio = (UguiExtensions.WrapChildrenFitter.SelfSizeRatioMode)LuaScriptMgr.GetNetObject(L, 3, typeof(UguiExtensions.WrapChildrenFitter.SelfSizeRatioMode));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_fixedSize(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UguiExtensions.WrapChildrenFitter v = (UguiExtensions.WrapChildrenFitter)o;

		if (v == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name fixedSize");
			else
				LuaDLL.luaL_error(L, "attempt to index fixedSize on a nil value");
		}

		// GetVector2 converts the slot-3 value into a Vector2 struct, so the field gets its own
		// value and not a reference shared with Lua.
		v.fixedSize = LuaScriptMgr.GetVector2(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_maxWidthRatio(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UguiExtensions.WrapChildrenFitter v = (UguiExtensions.WrapChildrenFitter)o;

		if (v == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name maxWidthRatio");
			else
				LuaDLL.luaL_error(L, "attempt to index maxWidthRatio on a nil value");
		}

		// GetNumber returns a double that is narrowed to float. For example, 0.1 becomes the
		// nearest float, about 0.100000001. No range or min/max ordering is checked here, so any
		// number is stored.
		v.maxWidthRatio = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_minWidthRatio(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UguiExtensions.WrapChildrenFitter v = (UguiExtensions.WrapChildrenFitter)o;

		if (v == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name minWidthRatio");
			else
				LuaDLL.luaL_error(L, "attempt to index minWidthRatio on a nil value");
		}

		// Same double-to-float narrowing as maxWidthRatio. Nothing here keeps the min value at or
		// below the max.
		v.minWidthRatio = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_maxHeightRatio(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UguiExtensions.WrapChildrenFitter v = (UguiExtensions.WrapChildrenFitter)o;

		if (v == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name maxHeightRatio");
			else
				LuaDLL.luaL_error(L, "attempt to index maxHeightRatio on a nil value");
		}

		v.maxHeightRatio = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_minHeightRatio(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UguiExtensions.WrapChildrenFitter v = (UguiExtensions.WrapChildrenFitter)o;

		if (v == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name minHeightRatio");
			else
				LuaDLL.luaL_error(L, "attempt to index minHeightRatio on a nil value");
		}

		// Like the other ratio setters, this stores the narrowed value without clamping.
		v.minHeightRatio = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_layoutGroupComplete(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UguiExtensions.WrapChildrenFitter v = (UguiExtensions.WrapChildrenFitter)o;

		if (v == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name layoutGroupComplete");
			else
				LuaDLL.luaL_error(L, "attempt to index layoutGroupComplete on a nil value");
		}

		// Assigns a new event object to the field rather than adding a listener to the current
		// one.
		v.layoutGroupComplete = (UnityEngine.Events.UnityEvent)LuaScriptMgr.GetNetObject(L, 3, typeof(UnityEngine.Events.UnityEvent));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_needRecalculate(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UguiExtensions.WrapChildrenFitter v = (UguiExtensions.WrapChildrenFitter)o;

		if (v == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name needRecalculate");
			else
				LuaDLL.luaL_error(L, "attempt to index needRecalculate on a nil value");
		}

		// GetBoolean reads slot 3 as a Lua boolean.
		v.needRecalculate = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetLayoutHorizontal(System.IntPtr L)
	{
		// Method calls resolve self through GetUnityObjectSelf and not GetLuaObject, passing the
		// expected type name as a string. These four methods match UGUI's layout controller and
		// layout element interfaces. Unity's layout rebuild calls them in this order: calculate
		// horizontal input, set horizontal, calculate vertical input, set vertical. Scripts that
		// call them directly should keep that order.
		UguiExtensions.WrapChildrenFitter obj = (UguiExtensions.WrapChildrenFitter)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UguiExtensions.WrapChildrenFitter");
		obj.SetLayoutHorizontal();
		// Each forwarded layout method returns void, so the callback pushes nothing and returns 0.
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetLayoutVertical(System.IntPtr L)
	{
		UguiExtensions.WrapChildrenFitter obj = (UguiExtensions.WrapChildrenFitter)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UguiExtensions.WrapChildrenFitter");
		obj.SetLayoutVertical();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CalculateLayoutInputHorizontal(System.IntPtr L)
	{
		UguiExtensions.WrapChildrenFitter obj = (UguiExtensions.WrapChildrenFitter)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UguiExtensions.WrapChildrenFitter");
		// Calculates the horizontal layout input on the instance resolved from slot 1. Scripts
		// should call it before SetLayoutHorizontal when they drive layout by hand.
		obj.CalculateLayoutInputHorizontal();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CalculateLayoutInputVertical(System.IntPtr L)
	{
		UguiExtensions.WrapChildrenFitter obj = (UguiExtensions.WrapChildrenFitter)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UguiExtensions.WrapChildrenFitter");
		// Vertical counterpart of CalculateLayoutInputHorizontal, to run before SetLayoutVertical.
		obj.CalculateLayoutInputVertical();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(System.IntPtr L)
	{
		// The "as" cast turns any value that is not a UnityEngine.Object into null. Two such
		// values, for example two plain Lua tables, both become null and compare equal.
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// This uses UnityEngine.Object's overloaded ==, not reference equality. A destroyed
		// component therefore compares equal to a nil argument, which turns into null in the same
		// way.
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		// One boolean result is left on the stack for Lua's == operator.
		return 1;
	}
}
