/*
 * Exposes five closed generic UnityEvent types (Vector3, bool, float, int and string) to Lua
 * scripts, with one wrapper class per type, all built to the same pattern. Register publishes a
 * class's static callbacks under a Lua library name. Each callback reads the event object from Lua
 * stack index 1 and its argument from index 2. AddListener wraps a Lua function in a C#
 * UnityAction and records the pair in LuaEventListeners. RemoveListener looks that same delegate
 * up again, so a Lua function can only be detached after it was attached through AddListener.
 */
using System;
using LuaInterface;
using UnityEngine;
using UnityEngine.Events;


/// <summary>
/// Binds UnityEvent&lt;Vector3&gt;. The four classes below repeat this layout and change only the
/// argument type and the stack reader used by Invoke.
/// </summary>
public class UnityEvent_Vector3Wrap
{
    /// <summary>
    /// Type object handed back to Lua by GetClassType.
    /// </summary>
    static Type classType = typeof(UnityEvent<Vector3>);
    /// <summary>
    /// Has to run against a Lua state before scripts use UnityEvent_Vector3. Each string in regs
    /// becomes the Lua-side name that dispatches to the paired static callback.
    /// </summary>
    public static void Register(IntPtr L)
    {
        LuaMethod[] regs = new LuaMethod[]
        {
            new LuaMethod("AddListener", AddListener),
            new LuaMethod("RemoveListener", RemoveListener),
            new LuaMethod("Invoke", Invoke),
            new LuaMethod("New", _CreateUnityEvent_Vector3),
            new LuaMethod("GetClassType", GetClassType),
        };

        // No fields or properties are exposed, so an empty array is passed to RegisterLib.
        LuaField[] fields = new LuaField[]
        {
        };

        LuaScriptMgr.RegisterLib(L, "UnityEvent_Vector3", typeof(UnityEvent<Vector3>), regs, fields, typeof(UnityEventBase));
    }

    /// <summary>
    /// Registered as New, but it only raises a Lua error, so scripts cannot construct this event
    /// type through the library.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int _CreateUnityEvent_Vector3(IntPtr L)
    {
        LuaDLL.luaL_error(L, "UnityEngine.Events.UnityEvent<Vector3> class does not have a constructor function");
        // A Lua C function returns the number of values it pushed, and the error path pushes none.
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetClassType(IntPtr L)
    {
        LuaScriptMgr.Push(L, classType);
        // One value, the cached Type, is left on the stack for the caller.
        return 1;
    }

    /// <summary>
    /// Expected Lua form is event:AddListener(listener). Index 1 is the event (self), and index 2
    /// is either a Lua function or an existing UnityAction object.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int AddListener(IntPtr L)
    {
        UnityEvent<Vector3> obj = (UnityEvent<Vector3>)LuaScriptMgr.GetNetObjectSelf(L, 1, "UnityEngine.Events.UnityEvent<Vector3>");
        UnityAction<Vector3> arg0 = null;
        LuaTypes funcType = LuaDLL.lua_type(L, 2);

        // A value that is not a Lua function is treated as a ready-made C# UnityAction<Vector3>
        // and added as it is, with no LuaEventListeners entry.
        if (funcType != LuaTypes.LUA_TFUNCTION)
        {
            arg0 = (UnityAction<Vector3>)LuaScriptMgr.GetNetObject(L, 2, typeof(UnityAction<Vector3>));
        }
        else
        {
            LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 2);
            // The closure captures func and the state L of this call. Each time the event fires,
            // it pushes the Vector3 between BeginPCall and PCall, and then hands EndPCall the top
            // value that BeginPCall returned.
            arg0 = delegate(Vector3 param0)
            {
                int top = func.BeginPCall();
                LuaScriptMgr.Push(L, param0);
                func.PCall(top, 1);
                func.EndPCall(top);
            };
            // This entry is what lets RemoveListener find this exact delegate again. A newly built
            // anonymous delegate would not compare equal to this one, so without the entry the
            // Unity event would keep the listener.
            LuaEventListeners.Add(obj, func, arg0);
        }

        // Both branches reach this call. Adding the same Lua function twice builds two distinct
        // delegates, so the Unity event holds two registrations.
        obj.AddListener(arg0);
        // Nothing is pushed, so the Lua call returns no values.
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int RemoveListener(IntPtr L)
    {
        UnityEvent<Vector3> obj = (UnityEvent<Vector3>)LuaScriptMgr.GetNetObjectSelf(L, 1, "UnityEngine.Events.UnityEvent<Vector3>");
        UnityAction<Vector3> arg0 = null;
        LuaTypes funcType = LuaDLL.lua_type(L, 2);

        // Mirrors AddListener's branch. A UnityAction object is passed straight to RemoveListener,
        // which matches it by reference.
        if (funcType != LuaTypes.LUA_TFUNCTION)
        {
            arg0 = (UnityAction<Vector3>)LuaScriptMgr.GetNetObject(L, 2, typeof(UnityAction<Vector3>));
        }
        else
        {
            LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 2);
            // Looks up the delegate that AddListener stored for this event and Lua function. The
            // function has to be the one originally passed to AddListener, not a different
            // function with the same body.
            arg0 = LuaEventListeners.Take<UnityAction<Vector3>>(obj, func);
        }

        obj.RemoveListener(arg0);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int Invoke(IntPtr L)
    {
        UnityEvent<Vector3> obj = (UnityEvent<Vector3>)LuaScriptMgr.GetNetObjectSelf(L, 1, "UnityEngine.Events.UnityEvent<Vector3>");
        Vector3 arg0 = LuaScriptMgr.GetVector3(L, 2);
        // Calls every listener synchronously, including wrapped Lua functions, which re-enter Lua
        // through PCall before this call returns.
        obj.Invoke(arg0);
        return 0;
    }
}

/// <summary>
/// Same layout as UnityEvent_Vector3Wrap, applied to UnityEvent&lt;bool&gt; and registered in Lua
/// as UnityEvent_bool.
/// </summary>
public class UnityEvent_boolWrap
{
    static Type classType = typeof(UnityEvent<bool>);
    public static void Register(IntPtr L)
    {
        LuaMethod[] regs = new LuaMethod[]
        {
            new LuaMethod("AddListener", AddListener),
            new LuaMethod("RemoveListener", RemoveListener),
            new LuaMethod("Invoke", Invoke),
            new LuaMethod("New", _CreateUnityEvent_bool),
            new LuaMethod("GetClassType", GetClassType),
        };

        LuaField[] fields = new LuaField[]
        {
        };

        LuaScriptMgr.RegisterLib(L, "UnityEvent_bool", typeof(UnityEvent<bool>), regs, fields, typeof(UnityEventBase));
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int _CreateUnityEvent_bool(IntPtr L)
    {
        // Raising the error stops script-side construction of UnityEvent<bool>.
        LuaDLL.luaL_error(L, "UnityEngine.Events.UnityEvent<bool> class does not have a constructor function");
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetClassType(IntPtr L)
    {
        LuaScriptMgr.Push(L, classType);
        // The return value tells Lua one result was pushed.
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int AddListener(IntPtr L)
    {
        UnityEvent<bool> obj = (UnityEvent<bool>)LuaScriptMgr.GetNetObjectSelf(L, 1, "UnityEngine.Events.UnityEvent<bool>");
        UnityAction<bool> arg0 = null;
        LuaTypes funcType = LuaDLL.lua_type(L, 2);

        // A non-function argument is taken as an existing UnityAction<bool> and is not tracked in
        // LuaEventListeners.
        if (funcType != LuaTypes.LUA_TFUNCTION)
        {
            arg0 = (UnityAction<bool>)LuaScriptMgr.GetNetObject(L, 2, typeof(UnityAction<bool>));
        }
        else
        {
            LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 2);
            // Each time the event fires, the delegate pushes the bool onto the captured state L
            // and calls func, with BeginPCall and EndPCall bracketing the call.
            arg0 = delegate(bool param0)
            {
                int top = func.BeginPCall();
                LuaScriptMgr.Push(L, param0);
                func.PCall(top, 1);
                func.EndPCall(top);
            };
            // Registers the (event, function) to delegate link that RemoveListener's Take depends
            // on.
            LuaEventListeners.Add(obj, func, arg0);
        }

        obj.AddListener(arg0);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int RemoveListener(IntPtr L)
    {
        UnityEvent<bool> obj = (UnityEvent<bool>)LuaScriptMgr.GetNetObjectSelf(L, 1, "UnityEngine.Events.UnityEvent<bool>");
        UnityAction<bool> arg0 = null;
        LuaTypes funcType = LuaDLL.lua_type(L, 2);

        if (funcType != LuaTypes.LUA_TFUNCTION)
        {
            arg0 = (UnityAction<bool>)LuaScriptMgr.GetNetObject(L, 2, typeof(UnityAction<bool>));
        }
        else
        {
            LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 2);
            // Take resolves the Lua function back to the delegate stored by AddListener for this
            // same event object.
            arg0 = LuaEventListeners.Take<UnityAction<bool>>(obj, func);
        }

        obj.RemoveListener(arg0);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int Invoke(IntPtr L)
    {
        UnityEvent<bool> obj = (UnityEvent<bool>)LuaScriptMgr.GetNetObjectSelf(L, 1, "UnityEngine.Events.UnityEvent<bool>");
        // GetBoolean reads the value at index 2 before the event fires it to every listener.
        bool arg0 = LuaScriptMgr.GetBoolean(L, 2);
        obj.Invoke(arg0);
        return 0;
    }
}

/// <summary>
/// Wraps UnityEvent&lt;float&gt; under the Lua name UnityEvent_float, using the shared pattern.
/// </summary>
public class UnityEvent_floatWrap
{
    static Type classType = typeof(UnityEvent<float>);
    public static void Register(IntPtr L)
    {
        LuaMethod[] regs = new LuaMethod[]
        {
            new LuaMethod("AddListener", AddListener),
            new LuaMethod("RemoveListener", RemoveListener),
            new LuaMethod("Invoke", Invoke),
            new LuaMethod("New", _CreateUnityEvent_float),
            new LuaMethod("GetClassType", GetClassType),
        };

        LuaField[] fields = new LuaField[]
        {
        };

        LuaScriptMgr.RegisterLib(L, "UnityEvent_float", typeof(UnityEvent<float>), regs, fields, typeof(UnityEventBase));
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int _CreateUnityEvent_float(IntPtr L)
    {
        // Lua cannot create UnityEvent<float> through this library, because New only errors.
        LuaDLL.luaL_error(L, "UnityEngine.Events.UnityEvent<float> class does not have a constructor function");
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetClassType(IntPtr L)
    {
        LuaScriptMgr.Push(L, classType);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int AddListener(IntPtr L)
    {
        UnityEvent<float> obj = (UnityEvent<float>)LuaScriptMgr.GetNetObjectSelf(L, 1, "UnityEngine.Events.UnityEvent<float>");
        UnityAction<float> arg0 = null;
        LuaTypes funcType = LuaDLL.lua_type(L, 2);

        // Non-function listeners are used directly as UnityAction<float> values.
        if (funcType != LuaTypes.LUA_TFUNCTION)
        {
            arg0 = (UnityAction<float>)LuaScriptMgr.GetNetObject(L, 2, typeof(UnityAction<float>));
        }
        else
        {
            LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 2);
            // The delegate pushes the float argument and calls the captured Lua function each time
            // the event fires.
            arg0 = delegate(float param0)
            {
                int top = func.BeginPCall();
                LuaScriptMgr.Push(L, param0);
                func.PCall(top, 1);
                func.EndPCall(top);
            };
            // Without this record, RemoveListener could not recover the delegate for this Lua
            // function.
            LuaEventListeners.Add(obj, func, arg0);
        }

        obj.AddListener(arg0);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int RemoveListener(IntPtr L)
    {
        UnityEvent<float> obj = (UnityEvent<float>)LuaScriptMgr.GetNetObjectSelf(L, 1, "UnityEngine.Events.UnityEvent<float>");
        UnityAction<float> arg0 = null;
        LuaTypes funcType = LuaDLL.lua_type(L, 2);

        if (funcType != LuaTypes.LUA_TFUNCTION)
        {
            arg0 = (UnityAction<float>)LuaScriptMgr.GetNetObject(L, 2, typeof(UnityAction<float>));
        }
        else
        {
            LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 2);
            // Finds the delegate by event and Lua function, so the same function reference must be
            // passed here as was passed to AddListener.
            arg0 = LuaEventListeners.Take<UnityAction<float>>(obj, func);
        }

        obj.RemoveListener(arg0);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int Invoke(IntPtr L)
    {
        UnityEvent<float> obj = (UnityEvent<float>)LuaScriptMgr.GetNetObjectSelf(L, 1, "UnityEngine.Events.UnityEvent<float>");
        // GetNumber's result is narrowed to float, so precision beyond a float's is rounded away.
        // For example, a Lua 0.1 reaches listeners as the nearest float, about 0.100000001.
        float arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
        obj.Invoke(arg0);
        return 0;
    }
}

/// <summary>
/// Wraps UnityEvent&lt;int&gt; under the Lua name UnityEvent_int, following the same pattern.
/// </summary>
public class UnityEvent_intWrap
{
    static Type classType = typeof(UnityEvent<int>);
    public static void Register(IntPtr L)
    {
        LuaMethod[] regs = new LuaMethod[]
        {
            new LuaMethod("AddListener", AddListener),
            new LuaMethod("RemoveListener", RemoveListener),
            new LuaMethod("Invoke", Invoke),
            new LuaMethod("New", _CreateUnityEvent_int),
            new LuaMethod("GetClassType", GetClassType),
        };

        LuaField[] fields = new LuaField[]
        {
        };

        LuaScriptMgr.RegisterLib(L, "UnityEvent_int", typeof(UnityEvent<int>), regs, fields, typeof(UnityEventBase));
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int _CreateUnityEvent_int(IntPtr L)
    {
        // New only errors, so scripts cannot construct UnityEvent<int> here.
        LuaDLL.luaL_error(L, "UnityEngine.Events.UnityEvent<int> class does not have a constructor function");
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetClassType(IntPtr L)
    {
        LuaScriptMgr.Push(L, classType);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int AddListener(IntPtr L)
    {
        UnityEvent<int> obj = (UnityEvent<int>)LuaScriptMgr.GetNetObjectSelf(L, 1, "UnityEngine.Events.UnityEvent<int>");
        UnityAction<int> arg0 = null;
        LuaTypes funcType = LuaDLL.lua_type(L, 2);

        if (funcType != LuaTypes.LUA_TFUNCTION)
        {
            arg0 = (UnityAction<int>)LuaScriptMgr.GetNetObject(L, 2, typeof(UnityAction<int>));
        }
        else
        {
            LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 2);
            // When the event fires, the delegate pushes the int argument to the captured Lua
            // function.
            arg0 = delegate(int param0)
            {
                int top = func.BeginPCall();
                LuaScriptMgr.Push(L, param0);
                func.PCall(top, 1);
                func.EndPCall(top);
            };
            // Links this Lua function to its delegate on this event so that removal can find it.
            LuaEventListeners.Add(obj, func, arg0);
        }

        obj.AddListener(arg0);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int RemoveListener(IntPtr L)
    {
        UnityEvent<int> obj = (UnityEvent<int>)LuaScriptMgr.GetNetObjectSelf(L, 1, "UnityEngine.Events.UnityEvent<int>");
        UnityAction<int> arg0 = null;
        LuaTypes funcType = LuaDLL.lua_type(L, 2);

        if (funcType != LuaTypes.LUA_TFUNCTION)
        {
            arg0 = (UnityAction<int>)LuaScriptMgr.GetNetObject(L, 2, typeof(UnityAction<int>));
        }
        else
        {
            LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 2);
            // Recovers the delegate stored by AddListener, keyed by this event and the Lua
            // function.
            arg0 = LuaEventListeners.Take<UnityAction<int>>(obj, func);
        }

        obj.RemoveListener(arg0);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int Invoke(IntPtr L)
    {
        UnityEvent<int> obj = (UnityEvent<int>)LuaScriptMgr.GetNetObjectSelf(L, 1, "UnityEngine.Events.UnityEvent<int>");
        // The cast truncates toward zero instead of rounding. A Lua 2.7 becomes 2, and -2.7
        // becomes -2.
        int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
        obj.Invoke(arg0);
        return 0;
    }
}

/// <summary>
/// Wraps UnityEvent&lt;string&gt; under the Lua name UnityEvent_string, following the same pattern.
/// </summary>
public class UnityEvent_stringWrap
{
    static Type classType = typeof(UnityEvent<string>);
    public static void Register(IntPtr L)
    {
        LuaMethod[] regs = new LuaMethod[]
        {
            new LuaMethod("AddListener", AddListener),
            new LuaMethod("RemoveListener", RemoveListener),
            new LuaMethod("Invoke", Invoke),
            new LuaMethod("New", _CreateUnityEvent_string),
            new LuaMethod("GetClassType", GetClassType),
        };

        LuaField[] fields = new LuaField[]
        {
        };

        LuaScriptMgr.RegisterLib(L, "UnityEvent_string", typeof(UnityEvent<string>), regs, fields, typeof(UnityEventBase));
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int _CreateUnityEvent_string(IntPtr L)
    {
        // New only errors, so UnityEvent<string> cannot be constructed from Lua.
        LuaDLL.luaL_error(L, "UnityEngine.Events.UnityEvent<string> class does not have a constructor function");
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetClassType(IntPtr L)
    {
        LuaScriptMgr.Push(L, classType);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int AddListener(IntPtr L)
    {
        UnityEvent<string> obj = (UnityEvent<string>)LuaScriptMgr.GetNetObjectSelf(L, 1, "UnityEngine.Events.UnityEvent<string>");
        UnityAction<string> arg0 = null;
        LuaTypes funcType = LuaDLL.lua_type(L, 2);

        if (funcType != LuaTypes.LUA_TFUNCTION)
        {
            arg0 = (UnityAction<string>)LuaScriptMgr.GetNetObject(L, 2, typeof(UnityAction<string>));
        }
        else
        {
            LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 2);
            // When the event fires, the delegate pushes the string argument to the captured Lua
            // function.
            arg0 = delegate(string param0)
            {
                int top = func.BeginPCall();
                LuaScriptMgr.Push(L, param0);
                func.PCall(top, 1);
                func.EndPCall(top);
            };
            // Stores the delegate so that RemoveListener can later detach this Lua function.
            LuaEventListeners.Add(obj, func, arg0);
        }

        obj.AddListener(arg0);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int RemoveListener(IntPtr L)
    {
        UnityEvent<string> obj = (UnityEvent<string>)LuaScriptMgr.GetNetObjectSelf(L, 1, "UnityEngine.Events.UnityEvent<string>");
        UnityAction<string> arg0 = null;
        LuaTypes funcType = LuaDLL.lua_type(L, 2);

        if (funcType != LuaTypes.LUA_TFUNCTION)
        {
            arg0 = (UnityAction<string>)LuaScriptMgr.GetNetObject(L, 2, typeof(UnityAction<string>));
        }
        else
        {
            LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 2);
            // Recovers the stored delegate. Passing a Lua function that was never added here gives
            // RemoveListener whatever Take returns for a missing pair.
            arg0 = LuaEventListeners.Take<UnityAction<string>>(obj, func);
        }

        obj.RemoveListener(arg0);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int Invoke(IntPtr L)
    {
        UnityEvent<string> obj = (UnityEvent<string>)LuaScriptMgr.GetNetObjectSelf(L, 1, "UnityEngine.Events.UnityEvent<string>");
        // GetLuaString reads index 2 as a string before the event fires it to each listener.
        string arg0 = LuaScriptMgr.GetLuaString(L, 2);
        obj.Invoke(arg0);
        return 0;
    }
}
