/*
 * Binds UguiExtensions.BaseAdapter to Lua: Register publishes a constructor, instance methods, a
 * static ConvertToInt and six read/write fields through LuaScriptMgr.RegisterLib. Method wrappers
 * read the adapter from stack slot 1 and their arguments from the later slots, call the adapter,
 * push any result and return the number of values pushed. Field getters and setters share one
 * guard that raises an unknown-member or nil-index error when slot 1 yields no adapter. The five
 * callback setters accept either a .NET delegate or a Lua function, and they wrap a Lua function
 * in a C# closure that forwards each call and converts its results back.
 */
using LuaInterface;

public class UguiExtensions_BaseAdapterWrap {
    public static void Register(System.IntPtr L) {
        // Each name here becomes a member callable from Lua. New maps to the constructor wrapper
        // and GetClassType to the cached Type.
        LuaMethod[] regs = new LuaMethod[]{
        new LuaMethod("GetCount", new LuaInterface.LuaCSFunction(GetCount)),
        new LuaMethod("ProcessView", new LuaInterface.LuaCSFunction(ProcessView)),
        new LuaMethod("GetItemViewType", new LuaInterface.LuaCSFunction(GetItemViewType)),
        new LuaMethod("GetViewTypeCount", new LuaInterface.LuaCSFunction(GetViewTypeCount)),
        new LuaMethod("GetView", new LuaInterface.LuaCSFunction(GetView)),
        new LuaMethod("IsEmpty", new LuaInterface.LuaCSFunction(IsEmpty)),
        new LuaMethod("ConvertToInt", new LuaInterface.LuaCSFunction(ConvertToInt)),
        new LuaMethod("RefreshAllItem", new LuaInterface.LuaCSFunction(RefreshAllItem)),
        new LuaMethod("RefreshCurrentItem", new LuaInterface.LuaCSFunction(RefreshCurrentItem)),
        new LuaMethod("PreloadItem", new LuaInterface.LuaCSFunction(PreloadItem)),
        new LuaMethod("New", new LuaInterface.LuaCSFunction(_CreateUguiExtensions_BaseAdapter)),
        new LuaMethod("GetClassType", new LuaInterface.LuaCSFunction(GetClassType)),
        };

        // Each LuaField pairs a getter with a setter wrapper, so all six fields can be both read
        // and assigned from Lua.
        LuaField[] fields = new LuaField[]{
        new LuaField("Owner", new LuaInterface.LuaCSFunction(get_Owner), new LuaInterface.LuaCSFunction(set_Owner)),
        new LuaField("getCountAction", new LuaInterface.LuaCSFunction(get_getCountAction), new LuaInterface.LuaCSFunction(set_getCountAction)),
        new LuaField("getViewTypeCountAction", new LuaInterface.LuaCSFunction(get_getViewTypeCountAction), new LuaInterface.LuaCSFunction(set_getViewTypeCountAction)),
        new LuaField("getItemViewTypeAction", new LuaInterface.LuaCSFunction(get_getItemViewTypeAction), new LuaInterface.LuaCSFunction(set_getItemViewTypeAction)),
        new LuaField("processViewAction", new LuaInterface.LuaCSFunction(get_processViewAction), new LuaInterface.LuaCSFunction(set_processViewAction)),
        new LuaField("getViewAction", new LuaInterface.LuaCSFunction(get_getViewAction), new LuaInterface.LuaCSFunction(set_getViewAction)),
        };

        LuaScriptMgr.RegisterLib(L, "UguiExtensions.BaseAdapter", typeof(UguiExtensions.BaseAdapter), regs, fields, typeof(System.Object));
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int _CreateUguiExtensions_BaseAdapter(System.IntPtr L) {
        // lua_gettop gives the number of values on the stack. Only a call with no arguments builds
        // an adapter, so BaseAdapter.New(x) falls through to the error below.
        int count = LuaDLL.lua_gettop(L);

        if (count == 0) {
            UguiExtensions.BaseAdapter obj = new UguiExtensions.BaseAdapter();
            LuaScriptMgr.PushObject(L, obj);
            return 1;
        }

        LuaDLL.luaL_error(L, "invalid arguments to method: UguiExtensions.BaseAdapter.New");
        return 0;
    }

    /// <summary>
    /// Read by GetClassType, which pushes this Type on every call.
    /// </summary>
    static System.Type classType = typeof(UguiExtensions.BaseAdapter);

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int GetClassType(System.IntPtr L) {
        LuaScriptMgr.Push(L, classType);
        return 1;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int get_Owner(System.IntPtr L) {
        // GetLuaObject maps the Lua value in slot 1 back to a .NET object. Casting null gives
        // null, but an object of an unrelated type makes the cast throw.
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        UguiExtensions.BaseAdapter v = (UguiExtensions.BaseAdapter)o;
        if (v == null) {
            // When no adapter is found, a table in slot 1 is reported as an unknown member name
            // and any other value as indexing nil. Both branches raise a Lua error.
            LuaTypes types = LuaDLL.lua_type(L, 1);
            if (types == LuaTypes.LUA_TTABLE) {
                LuaDLL.luaL_error(L, "unknown member name Owner");
            } else {
                LuaDLL.luaL_error(L, "attempt to index Owner on a nil value");
            }
        }
        // The cast to UnityEngine.Object selects the Unity-object overload of Push for the
        // AbstractListView owner.
        LuaScriptMgr.Push(L, (UnityEngine.Object)v.Owner);
        return 1;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int get_getCountAction(System.IntPtr L) {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        UguiExtensions.BaseAdapter v = (UguiExtensions.BaseAdapter)o;
        if (v == null) {
            LuaTypes types = LuaDLL.lua_type(L, 1);
            if (types == LuaTypes.LUA_TTABLE) {
                LuaDLL.luaL_error(L, "unknown member name getCountAction");
            } else {
                LuaDLL.luaL_error(L, "attempt to index getCountAction on a nil value");
            }
        }
        // The System.Delegate cast picks the delegate overload of Push. The other delegate getters
        // repeat this pattern with their own field and messages.
        LuaScriptMgr.Push(L, (System.Delegate)v.getCountAction);
        return 1;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int get_getViewTypeCountAction(System.IntPtr L) {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        UguiExtensions.BaseAdapter v = (UguiExtensions.BaseAdapter)o;
        if (v == null) {
            LuaTypes types = LuaDLL.lua_type(L, 1);
            if (types == LuaTypes.LUA_TTABLE) {
                LuaDLL.luaL_error(L, "unknown member name getViewTypeCountAction");
            } else {
                LuaDLL.luaL_error(L, "attempt to index getViewTypeCountAction on a nil value");
            }
        }
        LuaScriptMgr.Push(L, (System.Delegate)v.getViewTypeCountAction);
        return 1;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int get_getItemViewTypeAction(System.IntPtr L) {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        UguiExtensions.BaseAdapter v = (UguiExtensions.BaseAdapter)o;
        if (v == null) {
            LuaTypes types = LuaDLL.lua_type(L, 1);
            if (types == LuaTypes.LUA_TTABLE) {
                LuaDLL.luaL_error(L, "unknown member name getItemViewTypeAction");
            } else {
                LuaDLL.luaL_error(L, "attempt to index getItemViewTypeAction on a nil value");
            }
        }
        LuaScriptMgr.Push(L, (System.Delegate)v.getItemViewTypeAction);
        return 1;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int get_processViewAction(System.IntPtr L) {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        UguiExtensions.BaseAdapter v = (UguiExtensions.BaseAdapter)o;
        if (v == null) {
            LuaTypes types = LuaDLL.lua_type(L, 1);
            if (types == LuaTypes.LUA_TTABLE) {
                LuaDLL.luaL_error(L, "unknown member name processViewAction");
            } else {
                LuaDLL.luaL_error(L, "attempt to index processViewAction on a nil value");
            }
        }
        LuaScriptMgr.Push(L, (System.Delegate)v.processViewAction);
        return 1;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int get_getViewAction(System.IntPtr L) {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        UguiExtensions.BaseAdapter v = (UguiExtensions.BaseAdapter)o;
        if (v == null) {
            LuaTypes types = LuaDLL.lua_type(L, 1);
            if (types == LuaTypes.LUA_TTABLE) {
                LuaDLL.luaL_error(L, "unknown member name getViewAction");
            } else {
                LuaDLL.luaL_error(L, "attempt to index getViewAction on a nil value");
            }
        }
        LuaScriptMgr.Push(L, (System.Delegate)v.getViewAction);
        return 1;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int set_Owner(System.IntPtr L) {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        UguiExtensions.BaseAdapter v = (UguiExtensions.BaseAdapter)o;
        if (v == null) {
            LuaTypes types = LuaDLL.lua_type(L, 1);
            if (types == LuaTypes.LUA_TTABLE) {
                LuaDLL.luaL_error(L, "unknown member name Owner");
            } else {
                LuaDLL.luaL_error(L, "attempt to index Owner on a nil value");
            }
        }
        // The new value is read from slot 3, and slot 2 is not read. GetUnityObject converts it
        // with AbstractListView as the expected type.
        v.Owner = (UguiExtensions.AbstractListView)LuaScriptMgr.GetUnityObject(L, 3, typeof(UguiExtensions.AbstractListView));
        return 0;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int set_getCountAction(System.IntPtr L) {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        UguiExtensions.BaseAdapter v = (UguiExtensions.BaseAdapter)o;
        if (v == null) {
            LuaTypes types = LuaDLL.lua_type(L, 1);
            if (types == LuaTypes.LUA_TTABLE) {
                LuaDLL.luaL_error(L, "unknown member name getCountAction");
            } else {
                LuaDLL.luaL_error(L, "attempt to index getCountAction on a nil value");
            }
        }

        // The Lua type of the new value picks the path. A Lua function is wrapped in a closure,
        // and any other value goes to GetNetObject for conversion to GetIntegerAction.
        LuaTypes funcType = LuaDLL.lua_type(L, 3);

        if (funcType != LuaTypes.LUA_TFUNCTION) {
            v.getCountAction = (UguiExtensions.BaseAdapter.GetIntegerAction)LuaScriptMgr.GetNetObject(L, 3, typeof(UguiExtensions.BaseAdapter.GetIntegerAction));
        } else {
            // The closure captures this LuaFunction and calls it each time the adapter's count
            // delegate runs, long after this setter has returned.
            LuaFunction func = LuaScriptMgr.ToLuaFunction(L, 3);
            v.getCountAction = () => {
                // Only the first returned value is used. It must be a number for the double
                // unboxing to succeed, and the int cast then truncates, so a Lua return of 4.8
                // yields 4.
                object[] objs = func.Call();
                // A Lua number arrives boxed as double.
                return (System.Int32)(double)objs[0];
            };
        }

        return 0;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int set_getViewTypeCountAction(System.IntPtr L) {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        UguiExtensions.BaseAdapter v = (UguiExtensions.BaseAdapter)o;
        if (v == null) {
            LuaTypes types = LuaDLL.lua_type(L, 1);
            if (types == LuaTypes.LUA_TTABLE) {
                LuaDLL.luaL_error(L, "unknown member name getViewTypeCountAction");
            } else {
                LuaDLL.luaL_error(L, "attempt to index getViewTypeCountAction on a nil value");
            }
        }

        // Same two-path conversion as set_getCountAction, here assigning getViewTypeCountAction.
        LuaTypes funcType = LuaDLL.lua_type(L, 3);

        if (funcType != LuaTypes.LUA_TFUNCTION) {
            v.getViewTypeCountAction = (UguiExtensions.BaseAdapter.GetIntegerAction)LuaScriptMgr.GetNetObject(L, 3, typeof(UguiExtensions.BaseAdapter.GetIntegerAction));
        } else {
            LuaFunction func = LuaScriptMgr.ToLuaFunction(L, 3);
            // The closure calls the Lua function with no arguments and truncates its first result
            // to an int, so 3.0 gives 3.
            v.getViewTypeCountAction = () => {
                object[] objs = func.Call();
                return (System.Int32)(double)objs[0];
            };
        }

        return 0;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int set_getItemViewTypeAction(System.IntPtr L) {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        UguiExtensions.BaseAdapter v = (UguiExtensions.BaseAdapter)o;
        if (v == null) {
            LuaTypes types = LuaDLL.lua_type(L, 1);
            if (types == LuaTypes.LUA_TTABLE) {
                LuaDLL.luaL_error(L, "unknown member name getItemViewTypeAction");
            } else {
                LuaDLL.luaL_error(L, "attempt to index getItemViewTypeAction on a nil value");
            }
        }

        // Same dispatch on the Lua type in slot 3, but here the closure must pass an argument. It
        // pushes that argument through an explicit BeginPCall/PCall sequence.
        LuaTypes funcType = LuaDLL.lua_type(L, 3);

        if (funcType != LuaTypes.LUA_TFUNCTION) {
            v.getItemViewTypeAction = (UguiExtensions.BaseAdapter.GetItemViewTypeAction)LuaScriptMgr.GetNetObject(L, 3, typeof(UguiExtensions.BaseAdapter.GetItemViewTypeAction));
        } else {
            LuaFunction func = LuaScriptMgr.ToLuaFunction(L, 3);
            // top marks the stack position returned by BeginPCall. param0 is pushed onto L, which
            // is the state captured when this setter ran, and PCall is told there is 1 argument.
            // PopValues(top) collects the results before EndPCall(top) closes the call.
            v.getItemViewTypeAction = (System.Int32 param0) => {
                int top = func.BeginPCall();
                LuaScriptMgr.Push(L, param0);
                func.PCall(top, 1);
                object[] objs = func.PopValues(top);
                func.EndPCall(top);
                // As in the count closures, the first result is unboxed as a double and truncated
                // to an int view type.
                return (System.Int32)(double)objs[0];
            };
        }

        return 0;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int set_processViewAction(System.IntPtr L) {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        UguiExtensions.BaseAdapter v = (UguiExtensions.BaseAdapter)o;
        if (v == null) {
            LuaTypes types = LuaDLL.lua_type(L, 1);
            if (types == LuaTypes.LUA_TTABLE) {
                LuaDLL.luaL_error(L, "unknown member name processViewAction");
            } else {
                LuaDLL.luaL_error(L, "attempt to index processViewAction on a nil value");
            }
        }

        LuaTypes funcType = LuaDLL.lua_type(L, 3);

        if (funcType != LuaTypes.LUA_TFUNCTION) {
            v.processViewAction = (UguiExtensions.BaseAdapter.ProcessViewAction)LuaScriptMgr.GetNetObject(L, 3, typeof(UguiExtensions.BaseAdapter.ProcessViewAction));
        } else {
            LuaFunction func = LuaScriptMgr.ToLuaFunction(L, 3);
            // Pushes the index, the item view and the list view in that order, so the Lua function
            // receives them as its first three parameters, and PCall is given 3 to match. No
            // PopValues call is made because this delegate returns nothing.
            v.processViewAction = (System.Int32 param0, UguiExtensions.IItemView param1, UguiExtensions.AbstractListView param2) => {
                int top = func.BeginPCall();
                LuaScriptMgr.Push(L, param0);
                // PushObject is used for the IItemView, while the list view is cast to
                // UnityEngine.Object to reach the Unity overload.
                LuaScriptMgr.PushObject(L, param1);
                LuaScriptMgr.Push(L, (UnityEngine.Object)param2);
                func.PCall(top, 3);
                func.EndPCall(top);
                return;
            };
        }

        return 0;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int set_getViewAction(System.IntPtr L) {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        UguiExtensions.BaseAdapter v = (UguiExtensions.BaseAdapter)o;
        if (v == null) {
            LuaTypes types = LuaDLL.lua_type(L, 1);
            if (types == LuaTypes.LUA_TTABLE) {
                LuaDLL.luaL_error(L, "unknown member name getViewAction");
            } else {
                LuaDLL.luaL_error(L, "attempt to index getViewAction on a nil value");
            }
        }

        LuaTypes funcType = LuaDLL.lua_type(L, 3);

        if (funcType != LuaTypes.LUA_TFUNCTION) {
            v.getViewAction = (UguiExtensions.BaseAdapter.GetViewAction)LuaScriptMgr.GetNetObject(L, 3, typeof(UguiExtensions.BaseAdapter.GetViewAction));
        } else {
            LuaFunction func = LuaScriptMgr.ToLuaFunction(L, 3);
            // Pushes the index and the list view, calls with 2 arguments, and casts the first
            // result to IItemView. That cast accepts null but throws if Lua returns a value of
            // another type, such as a number.
            v.getViewAction = (System.Int32 param0, UguiExtensions.AbstractListView param1) => {
                int top = func.BeginPCall();
                LuaScriptMgr.Push(L, param0);
                LuaScriptMgr.Push(L, (UnityEngine.Object)param1);
                func.PCall(top, 2);
                object[] objs = func.PopValues(top);
                func.EndPCall(top);
                return (UguiExtensions.IItemView)objs[0];
            };
        }

        return 0;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int GetCount(System.IntPtr L) {
        // GetNetObjectSelf fetches the adapter from slot 1 under the given type name, so Lua calls
        // must pass the adapter first, as adapter:GetCount() does.
        UguiExtensions.BaseAdapter obj = (UguiExtensions.BaseAdapter)LuaScriptMgr.GetNetObjectSelf(L, 1, "UguiExtensions.BaseAdapter");
        System.Int32 o = obj.GetCount();
        LuaScriptMgr.Push(L, o);
        return 1;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int ProcessView(System.IntPtr L) {
        UguiExtensions.BaseAdapter obj = (UguiExtensions.BaseAdapter)LuaScriptMgr.GetNetObjectSelf(L, 1, "UguiExtensions.BaseAdapter");
        // The Lua number is cast to Int32, which drops any fraction.
        System.Int32 arg0 = (System.Int32)LuaScriptMgr.GetNumber(L, 2);
        UguiExtensions.IItemView arg1 = (UguiExtensions.IItemView)LuaScriptMgr.GetNetObject(L, 3, typeof(UguiExtensions.IItemView));
        UguiExtensions.AbstractListView arg2 = (UguiExtensions.AbstractListView)LuaScriptMgr.GetUnityObject(L, 4, typeof(UguiExtensions.AbstractListView));
        obj.ProcessView(arg0, arg1, arg2);
        // Returns 0 because ProcessView pushes nothing back to Lua.
        return 0;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int GetItemViewType(System.IntPtr L) {
        UguiExtensions.BaseAdapter obj = (UguiExtensions.BaseAdapter)LuaScriptMgr.GetNetObjectSelf(L, 1, "UguiExtensions.BaseAdapter");
        System.Int32 arg0 = (System.Int32)LuaScriptMgr.GetNumber(L, 2);
        System.Int32 o = obj.GetItemViewType(arg0);
        LuaScriptMgr.Push(L, o);
        return 1;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int GetViewTypeCount(System.IntPtr L) {
        UguiExtensions.BaseAdapter obj = (UguiExtensions.BaseAdapter)LuaScriptMgr.GetNetObjectSelf(L, 1, "UguiExtensions.BaseAdapter");
        System.Int32 o = obj.GetViewTypeCount();
        LuaScriptMgr.Push(L, o);
        return 1;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int GetView(System.IntPtr L) {
        UguiExtensions.BaseAdapter obj = (UguiExtensions.BaseAdapter)LuaScriptMgr.GetNetObjectSelf(L, 1, "UguiExtensions.BaseAdapter");
        System.Int32 arg0 = (System.Int32)LuaScriptMgr.GetNumber(L, 2);
        UguiExtensions.AbstractListView arg1 = (UguiExtensions.AbstractListView)LuaScriptMgr.GetUnityObject(L, 3, typeof(UguiExtensions.AbstractListView));
        UguiExtensions.IItemView o = obj.GetView(arg0, arg1);
        // PushObject hands the returned IItemView to Lua as a general object, without the
        // Unity-object overload.
        LuaScriptMgr.PushObject(L, o);
        return 1;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int IsEmpty(System.IntPtr L) {
        UguiExtensions.BaseAdapter obj = (UguiExtensions.BaseAdapter)LuaScriptMgr.GetNetObjectSelf(L, 1, "UguiExtensions.BaseAdapter");
        System.Boolean o = obj.IsEmpty();
        LuaScriptMgr.Push(L, o);
        return 1;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int ConvertToInt(System.IntPtr L) {
        // ConvertToInt is static, so slot 1 holds the value to convert rather than an adapter.
        // GetVarObject reads that value as a plain object.
        object arg0 = LuaScriptMgr.GetVarObject(L, 1);
        System.Int32 o = UguiExtensions.BaseAdapter.ConvertToInt(arg0);
        LuaScriptMgr.Push(L, o);
        return 1;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int RefreshAllItem(System.IntPtr L) {
        UguiExtensions.BaseAdapter obj = (UguiExtensions.BaseAdapter)LuaScriptMgr.GetNetObjectSelf(L, 1, "UguiExtensions.BaseAdapter");
        // RefreshAllItem and RefreshCurrentItem take only the adapter and return no values to Lua.
        obj.RefreshAllItem();
        return 0;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int RefreshCurrentItem(System.IntPtr L) {
        UguiExtensions.BaseAdapter obj = (UguiExtensions.BaseAdapter)LuaScriptMgr.GetNetObjectSelf(L, 1, "UguiExtensions.BaseAdapter");
        obj.RefreshCurrentItem();
        return 0;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int PreloadItem(System.IntPtr L) {
        UguiExtensions.BaseAdapter obj = (UguiExtensions.BaseAdapter)LuaScriptMgr.GetNetObjectSelf(L, 1, "UguiExtensions.BaseAdapter");
        UguiExtensions.AbstractListView arg0 = (UguiExtensions.AbstractListView)LuaScriptMgr.GetUnityObject(L, 2, typeof(UguiExtensions.AbstractListView));
        // The whole List of preloaded item views is pushed as a single object.
        System.Collections.Generic.List<UguiExtensions.IItemView> o = obj.PreloadItem(arg0);
        LuaScriptMgr.PushObject(L, o);
        return 1;
    }
}
