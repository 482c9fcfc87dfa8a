/*
 * Exposes the PointerExitEvent component to Lua with one callable method, one callback property
 * and an equality metamethod, all registered under the name PointerExitEvent. The property
 * accessors read the component from stack slot 1, raise a Lua error when it is missing, and read
 * or replace its exit callback. OnPointerExit forwards a PointerEventData from slot 2 to the
 * component, and New always fails, so Lua cannot create instances.
 */
using LuaInterface;

public class PointerExitEventWrap
{
	public static void Register(System.IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("OnPointerExit", OnPointerExit),
			new LuaMethod("New", _CreatePointerExitEvent),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		LuaField[] fields = new LuaField[]
		{
			new LuaField("OnPointerExitCallback", get_OnPointerExitCallback, set_OnPointerExitCallback),
		};

		LuaScriptMgr.RegisterLib(L, "PointerExitEvent", typeof(PointerExitEvent), regs, fields, typeof(UnityEngine.MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreatePointerExitEvent(System.IntPtr L)
	{
		// Always raises a Lua error, so instances reach Lua only as existing components.
		LuaDLL.luaL_error(L, "PointerExitEvent class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetClassType(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_OnPointerExitCallback(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PointerExitEvent obj = (PointerExitEvent)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			// A table in slot 1 gets an unknown-member error; any other value, such as nil, gets a
			// nil-index error.
			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name OnPointerExitCallback");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index OnPointerExitCallback on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.OnPointerExitCallback);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_OnPointerExitCallback(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		PointerExitEvent obj = (PointerExitEvent)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name OnPointerExitCallback");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index OnPointerExitCallback on a nil value");
			}
		}

		// A Lua function in slot 3 is wrapped in a closure that calls it with no arguments; any
		// other value is converted by GetNetObject and cast to System.Action. Either way the
		// previous callback is replaced.
		LuaTypes funcType3 = LuaDLL.lua_type(L, 3);

		if (funcType3 != LuaTypes.LUA_TFUNCTION)
		{
			 obj.OnPointerExitCallback = (System.Action)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Action));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.ToLuaFunction(L, 3);
			obj.OnPointerExitCallback = ()=>
			{
				func.Call();
			};
		}

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnPointerExit(System.IntPtr L)
	{
		// Slot 2 must convert to PointerEventData; the component's handler then runs as if the
		// pointer had left.
		PointerExitEvent obj = (PointerExitEvent)LuaScriptMgr.GetUnityObjectSelf(L, 1, "PointerExitEvent");
		UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)LuaScriptMgr.GetNetObject(L, 2, typeof(UnityEngine.EventSystems.PointerEventData));
		obj.OnPointerExit(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(System.IntPtr L)
	{
		UnityEngine.Object self = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
        UnityEngine.Object obj = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
        // Unity's == makes a destroyed component equal to null, and non-Unity operands become null
        // through as.
        bool o = self == obj;
        LuaScriptMgr.Push(L, o);
		return 1;
	}
    static System.Type classType = typeof(PointerExitEvent);
}
