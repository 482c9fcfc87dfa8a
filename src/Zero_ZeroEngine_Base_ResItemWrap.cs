/*
 * Exposes the engine's ResItem type to Lua through the LuaInterface binding layer. Register builds
 * a table of method callbacks and a table of read-only field getters, then hands both to
 * LuaScriptMgr.RegisterLib under the name "Zero.ZeroEngine.Base.ResItem". Each callback takes its
 * receiver from Lua stack index 1 and any arguments from the indices after it. It forwards the
 * call to the ResItem instance, pushes any result and returns how many values it pushed. Lua code
 * can reach these members only after Register has run on that state.
 */
using System;
using Zero.ZeroEngine.Base;
using LuaInterface;

public class Zero_ZeroEngine_Base_ResItemWrap
{
	public static void Register(IntPtr L)
	{
		// Each entry pairs a Lua-visible name with a static callback. "New" maps to the
		// constructor wrapper rather than to a ResItem method.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("SetDependedResItems", SetDependedResItems),
			new LuaMethod("RequestUse", RequestUse),
			new LuaMethod("AddRef", AddRef),
			new LuaMethod("ReleaseRef", ReleaseRef),
			new LuaMethod("AddRefSelf", AddRefSelf),
			new LuaMethod("ReleaseRefSelf", ReleaseRefSelf),
			new LuaMethod("UpdateRequestTime", UpdateRequestTime),
			new LuaMethod("GetContentType", GetContentType),
			new LuaMethod("ResSet", ResSet),
			new LuaMethod("Destroy", Destroy),
			new LuaMethod("New", _CreateZero_ZeroEngine_Base_ResItem),
			new LuaMethod("GetClassType", GetClassType),
		};

		// Every field is given a getter and a null setter, so Lua can read refCount, requestTime,
		// content, basicRes and res but has no setter to assign them through.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("refCount", get_refCount, null),
			new LuaField("requestTime", get_requestTime, null),
			new LuaField("content", get_content, null),
			new LuaField("basicRes", get_basicRes, null),
			new LuaField("res", get_res, null),
		};

		// The type is registered with typeof(object) as its base, so Lua sees no other .NET base
		// class for it.
		LuaScriptMgr.RegisterLib(L, "Zero.ZeroEngine.Base.ResItem", typeof(Zero.ZeroEngine.Base.ResItem), regs, fields, typeof(object));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateZero_ZeroEngine_Base_ResItem(IntPtr L)
	{
		// The constructor takes no parameters, so the Lua stack size decides the path.
		// ResItem.New() builds and pushes one object, while ResItem.New(x) sees a count of 1 and
		// raises a Lua error.
		int count = LuaDLL.lua_gettop(L);

		if (count == 0)
		{
			Zero.ZeroEngine.Base.ResItem obj = new Zero.ZeroEngine.Base.ResItem();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: Zero.ZeroEngine.Base.ResItem.New");
		}

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		// Pushes the Type cached in classType rather than calling typeof again.
		LuaScriptMgr.Push(L, classType);

		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_refCount(IntPtr L)
	{
        // All five getters share this shape: fetch the receiver at index 1, report a Lua error
        // when it is null, then push the member.
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        Zero.ZeroEngine.Base.ResItem obj = (Zero.ZeroEngine.Base.ResItem)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            // A table at index 1 that is not a ResItem means the field name was looked up on a
            // plain Lua table, so the error names an unknown member. Any other non-ResItem value
            // is reported as indexing nil.
            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name refCount");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index refCount on a nil value");
            }
        }

		LuaScriptMgr.Push(L, obj.refCount);

		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_requestTime(IntPtr L)
	{
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        Zero.ZeroEngine.Base.ResItem obj = (Zero.ZeroEngine.Base.ResItem)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name requestTime");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index requestTime on a nil value");
            }
        }

		LuaScriptMgr.Push(L, obj.requestTime);

		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_content(IntPtr L)
	{
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        Zero.ZeroEngine.Base.ResItem obj = (Zero.ZeroEngine.Base.ResItem)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name content");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index content on a nil value");
            }
        }

		// content goes through PushObject, while the other getters use the overloads of Push.
		LuaScriptMgr.PushObject(L, obj.content);

		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_basicRes(IntPtr L)
	{
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        Zero.ZeroEngine.Base.ResItem obj = (Zero.ZeroEngine.Base.ResItem)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name basicRes");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index basicRes on a nil value");
            }
        }

		LuaScriptMgr.Push(L, obj.basicRes);

		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_res(IntPtr L)
	{
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        Zero.ZeroEngine.Base.ResItem obj = (Zero.ZeroEngine.Base.ResItem)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name res");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index res on a nil value");
            }
        }

		LuaScriptMgr.Push(L, obj.res);

		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetDependedResItems(IntPtr L)
	{
		// GetNetObjectSelf fetches the receiver at index 1 and names the expected type
		// "Zero.ZeroEngine.Base.ResItem".
		Zero.ZeroEngine.Base.ResItem obj = (Zero.ZeroEngine.Base.ResItem)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.ZeroEngine.Base.ResItem");
		// The second Lua argument is read as an array of ResItem and passed through unchanged.
		Zero.ZeroEngine.Base.ResItem[] arg0 = LuaScriptMgr.GetArrayObject<Zero.ZeroEngine.Base.ResItem>(L, 2);
		obj.SetDependedResItems(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RequestUse(IntPtr L)
	{
		Zero.ZeroEngine.Base.ResItem obj = (Zero.ZeroEngine.Base.ResItem)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.ZeroEngine.Base.ResItem");
		// RequestUse and the wrappers below it through UpdateRequestTime pass only the receiver,
		// push nothing and return 0, so Lua gets no result from them.
		obj.RequestUse();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AddRef(IntPtr L)
	{
		Zero.ZeroEngine.Base.ResItem obj = (Zero.ZeroEngine.Base.ResItem)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.ZeroEngine.Base.ResItem");
		obj.AddRef();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReleaseRef(IntPtr L)
	{
		Zero.ZeroEngine.Base.ResItem obj = (Zero.ZeroEngine.Base.ResItem)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.ZeroEngine.Base.ResItem");
		obj.ReleaseRef();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AddRefSelf(IntPtr L)
	{
		Zero.ZeroEngine.Base.ResItem obj = (Zero.ZeroEngine.Base.ResItem)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.ZeroEngine.Base.ResItem");
		obj.AddRefSelf();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReleaseRefSelf(IntPtr L)
	{
		Zero.ZeroEngine.Base.ResItem obj = (Zero.ZeroEngine.Base.ResItem)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.ZeroEngine.Base.ResItem");
		obj.ReleaseRefSelf();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int UpdateRequestTime(IntPtr L)
	{
		Zero.ZeroEngine.Base.ResItem obj = (Zero.ZeroEngine.Base.ResItem)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.ZeroEngine.Base.ResItem");
		obj.UpdateRequestTime();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetContentType(IntPtr L)
	{
		Zero.ZeroEngine.Base.ResItem obj = (Zero.ZeroEngine.Base.ResItem)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.ZeroEngine.Base.ResItem");
		Zero.ZeroEngine.Base.RIContentType o = obj.GetContentType();
		// The RIContentType value from the instance is pushed as the single return value.
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ResSet(IntPtr L)
	{
		Zero.ZeroEngine.Base.ResItem obj = (Zero.ZeroEngine.Base.ResItem)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.ZeroEngine.Base.ResItem");
		// The Lua arguments are the receiver, a Unity object at 2, a ResSetParam at 3 and a
		// completion callback at 4.
		UnityEngine.Object arg0 = LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.Object));
		Zero.ZeroEngine.Base.ResSetParam arg1 = (Zero.ZeroEngine.Base.ResSetParam)LuaScriptMgr.GetNetObject(L, 3, typeof(Zero.ZeroEngine.Base.ResSetParam));
		Zero.ZeroEngine.Base.ResSetFinished arg2 = null;
		LuaTypes funcType3 = LuaDLL.lua_type(L, 4);

		// When argument 4 is not a Lua function, it is read as a ResSetFinished delegate object
		// already held on the .NET side.
		if (funcType3 != LuaTypes.LUA_TFUNCTION)
		{
			 arg2 = (Zero.ZeroEngine.Base.ResSetFinished)LuaScriptMgr.GetNetObject(L, 4, typeof(Zero.ZeroEngine.Base.ResSetFinished));
		}
		else
		{
			// A Lua function is wrapped in a ResSetFinished delegate. The delegate captures this
			// call's state L, so a later invocation runs on that same state.
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 4);
			arg2 =
 (param0) =>
			{
				// BeginPCall records the stack top. The delegate then pushes param0 as the one
				// argument and calls the function, and EndPCall uses the recorded top to close the
				// call.
				int top = func.BeginPCall();
				LuaScriptMgr.PushObject(L, param0);
				func.PCall(top, 1);
				func.EndPCall(top);
			};
		}

		obj.ResSet(arg0, arg1, arg2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Destroy(IntPtr L)
	{
		// Destroy forwards straight to the instance and returns no values to Lua.
		Zero.ZeroEngine.Base.ResItem obj = (Zero.ZeroEngine.Base.ResItem)LuaScriptMgr.GetNetObjectSelf(L, 1, "Zero.ZeroEngine.Base.ResItem");
		obj.Destroy();
		return 0;
	}

	/// <summary>
	/// Holds the cached Type that GetClassType returns to Lua.
	/// </summary>
	static System.Type classType = typeof(Zero.ZeroEngine.Base.ResItem);
}
