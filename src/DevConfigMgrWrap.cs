/*
 * Exposes DevConfigMgr to Lua scripts as a library named "DevConfigMgr". Register passes a method
 * table and a field table to LuaScriptMgr.RegisterLib, which binds each Lua-visible name to one of
 * the static callbacks below. Each callback reads its inputs from the Lua stack of state L and
 * returns how many values it pushed as results. Instance getters and setters find the target
 * object in stack slot 1, and setters take the new value from slot 3. Lua code can use the library
 * only after Register has run for that state.
 */
using System;
using LuaInterface;

public class DevConfigMgrWrap
{
    /// <summary>
    /// Binds the wrapper to state L, so it must run before any script indexes or calls
    /// DevConfigMgr; regs and fields are only lookup tables that RegisterLib consumes.
    /// </summary>
    public static void Register(IntPtr L)
    {
        // Maps Lua-side names to callbacks; "New" is bound to a function that only raises an
        // error, so scripts cannot construct DevConfigMgr and must use an existing object such as
        // instance.
        LuaMethod[] regs = new LuaMethod[]
        {
            new LuaMethod("ReadDevConfigFile", ReadDevConfigFile),
            new LuaMethod("New", _CreateDevConfigMgr),
            new LuaMethod("GetClassType", GetClassType),
        };

        // Each entry pairs a getter with a setter; a null setter, as for _instance, instance and
        // hasLogLevel, registers no assignment callback, so those names can be read from Lua but
        // not assigned through this wrapper.
        LuaField[] fields = new LuaField[]
        {
            new LuaField("_instance", get__instance, null),
            new LuaField("isShowLogWin", get_isShowLogWin, set_isShowLogWin),
            new LuaField("isShowFPS", get_isShowFPS, set_isShowFPS),
            new LuaField("logLevel", get_logLevel, set_logLevel),
            new LuaField("isShowRuntimeInfo", get_isShowRuntimeInfo, set_isShowRuntimeInfo),
            new LuaField("isOpenSDKLog", get_isOpenSDKLog, set_isOpenSDKLog),
            new LuaField("isGameDebug", get_isGameDebug, set_isGameDebug),
            new LuaField("csUrl", get_csUrl, set_csUrl),
            new LuaField("rawFNPid", get_rawFNPid, set_rawFNPid),
            new LuaField("channel", get_channel, set_channel),
            new LuaField("devFlag", get_devFlag, set_devFlag),
            new LuaField("instance", get_instance, null),
            new LuaField("hasLogLevel", get_hasLogLevel, null),
        };

        // typeof(object) is passed as the base type, so lookups that miss in this library's own
        // tables have no other wrapped type to fall back to.
        LuaScriptMgr.RegisterLib(L, "DevConfigMgr", typeof(DevConfigMgr), regs, fields, typeof(object));
    }

    /// <summary>
    /// The attribute marks the static method as a native callback so it can be handed to the Lua
    /// runtime on ahead-of-time compiled platforms.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int _CreateDevConfigMgr(IntPtr L)
    {
        // luaL_error raises a Lua error and does not return normally, so a script calling
        // DevConfigMgr.New() gets this message as an error; the return below exists only to
        // satisfy the signature.
        LuaDLL.luaL_error(L, "DevConfigMgr class does not have a constructor function");
        return 0;
    }

    /// <summary>
    /// Cached once per domain, so GetClassType pushes the same Type object on every call.
    /// </summary>
    static Type classType = typeof(DevConfigMgr);

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetClassType(IntPtr L)
    {
        // Pushes the Type as one userdata-style result; the return value 1 tells Lua how many
        // results are on the stack.
        LuaScriptMgr.Push(L, classType);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get__instance(IntPtr L)
    {
        // _instance is static, so no stack argument is read; the value is pushed even when it is
        // null.
        LuaScriptMgr.PushObject(L, DevConfigMgr._instance);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_isShowLogWin(IntPtr L)
    {
        // Slot 1 holds the object being indexed; GetLuaObject maps that Lua value back to its C#
        // object, or gives null when there is none.
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        DevConfigMgr obj = (DevConfigMgr)o;

        // A null target produces one of two errors: a plain Lua table in slot 1 (for example
        // indexing a table that is not a wrapped object) reports an unknown member, while nil or
        // any other value reports indexing a nil value.
        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name isShowLogWin");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index isShowLogWin on a nil value");
            }
        }

        // Reached only with a non-null obj, because both error branches above raise a Lua error
        // and do not return.
        LuaScriptMgr.Push(L, obj.isShowLogWin);
        // One result, the field's current value, is left on the stack for the indexing expression.
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_isShowFPS(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        DevConfigMgr obj = (DevConfigMgr)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name isShowFPS");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index isShowFPS on a nil value");
            }
        }

        // The Push overload is chosen by the field's static C# type, so the Lua side receives the
        // matching Lua type.
        LuaScriptMgr.Push(L, obj.isShowFPS);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_logLevel(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        DevConfigMgr obj = (DevConfigMgr)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name logLevel");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index logLevel on a nil value");
            }
        }

        // logLevel goes back to Lua as a number; its setter stores only the integer part, so
        // reading right after assigning 2.9 yields 2.
        LuaScriptMgr.Push(L, obj.logLevel);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_isShowRuntimeInfo(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        DevConfigMgr obj = (DevConfigMgr)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name isShowRuntimeInfo");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index isShowRuntimeInfo on a nil value");
            }
        }

        LuaScriptMgr.Push(L, obj.isShowRuntimeInfo);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_isOpenSDKLog(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        DevConfigMgr obj = (DevConfigMgr)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name isOpenSDKLog");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index isOpenSDKLog on a nil value");
            }
        }

        LuaScriptMgr.Push(L, obj.isOpenSDKLog);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_isGameDebug(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        DevConfigMgr obj = (DevConfigMgr)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name isGameDebug");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index isGameDebug on a nil value");
            }
        }

        LuaScriptMgr.Push(L, obj.isGameDebug);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_csUrl(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        DevConfigMgr obj = (DevConfigMgr)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name csUrl");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index csUrl on a nil value");
            }
        }

        // Pushes the C# string held in csUrl; the setter stores whatever GetString returns for
        // slot 3.
        LuaScriptMgr.Push(L, obj.csUrl);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_rawFNPid(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        DevConfigMgr obj = (DevConfigMgr)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name rawFNPid");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index rawFNPid on a nil value");
            }
        }

        LuaScriptMgr.Push(L, obj.rawFNPid);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_channel(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        DevConfigMgr obj = (DevConfigMgr)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name channel");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index channel on a nil value");
            }
        }

        // Same null check and push pattern as the other getters; only the field and the error text
        // change.
        LuaScriptMgr.Push(L, obj.channel);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_devFlag(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        DevConfigMgr obj = (DevConfigMgr)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name devFlag");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index devFlag on a nil value");
            }
        }

        LuaScriptMgr.Push(L, obj.devFlag);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_instance(IntPtr L)
    {
        // Like _instance, this static property needs no argument; Lua reaches it as
        // DevConfigMgr.instance, without passing an object.
        LuaScriptMgr.PushObject(L, DevConfigMgr.instance);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_hasLogLevel(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        DevConfigMgr obj = (DevConfigMgr)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name hasLogLevel");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index hasLogLevel on a nil value");
            }
        }

        // hasLogLevel has no registered setter, so Lua can only read this value and cannot assign
        // it through this wrapper.
        LuaScriptMgr.Push(L, obj.hasLogLevel);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_isShowLogWin(IntPtr L)
    {
        // Setters use the same slot 1 lookup as getters, because an assignment obj.field = v
        // presents the object first, the key second and the value third.
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        DevConfigMgr obj = (DevConfigMgr)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name isShowLogWin");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index isShowLogWin on a nil value");
            }
        }

        // Slot 3 holds the assigned value, converted with GetBoolean; the return value 0 means an
        // assignment leaves no results.
        obj.isShowLogWin = LuaScriptMgr.GetBoolean(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_isShowFPS(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        DevConfigMgr obj = (DevConfigMgr)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name isShowFPS");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index isShowFPS on a nil value");
            }
        }

        // Same pattern as set_isShowLogWin: null check on slot 1, then the value in slot 3 is
        // converted to bool and stored.
        obj.isShowFPS = LuaScriptMgr.GetBoolean(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_logLevel(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        DevConfigMgr obj = (DevConfigMgr)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name logLevel");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index logLevel on a nil value");
            }
        }

        // Lua numbers arrive as double, and the cast to int truncates toward zero: 2.9 becomes 2
        // and -1.5 becomes -1.
        obj.logLevel = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_isShowRuntimeInfo(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        DevConfigMgr obj = (DevConfigMgr)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name isShowRuntimeInfo");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index isShowRuntimeInfo on a nil value");
            }
        }

        // Stores the boolean from slot 3; the getter for isShowRuntimeInfo then returns this value
        // to later reads.
        obj.isShowRuntimeInfo = LuaScriptMgr.GetBoolean(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_isOpenSDKLog(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        DevConfigMgr obj = (DevConfigMgr)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name isOpenSDKLog");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index isOpenSDKLog on a nil value");
            }
        }

        // Converts slot 3 with GetBoolean and writes it straight into the field; nothing else is
        // updated here.
        obj.isOpenSDKLog = LuaScriptMgr.GetBoolean(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_isGameDebug(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        DevConfigMgr obj = (DevConfigMgr)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name isGameDebug");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index isGameDebug on a nil value");
            }
        }

        // Stores the converted value from slot 3; as with the other setters, a null target raises
        // an error before this line runs.
        obj.isGameDebug = LuaScriptMgr.GetBoolean(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_csUrl(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        DevConfigMgr obj = (DevConfigMgr)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name csUrl");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index csUrl on a nil value");
            }
        }

        // csUrl takes the string converted from slot 3; string setters differ from the boolean
        // ones only in using GetString.
        obj.csUrl = LuaScriptMgr.GetString(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_rawFNPid(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        DevConfigMgr obj = (DevConfigMgr)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name rawFNPid");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index rawFNPid on a nil value");
            }
        }

        // rawFNPid is stored as given by GetString, with no trimming or checks in this wrapper.
        obj.rawFNPid = LuaScriptMgr.GetString(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_channel(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        DevConfigMgr obj = (DevConfigMgr)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name channel");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index channel on a nil value");
            }
        }

        // Writes the converted slot 3 string into channel on the object found in slot 1.
        obj.channel = LuaScriptMgr.GetString(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_devFlag(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        DevConfigMgr obj = (DevConfigMgr)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name devFlag");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index devFlag on a nil value");
            }
        }

        // devFlag is converted with GetBoolean, so it follows the same conversion rules as the
        // other flag setters.
        obj.devFlag = LuaScriptMgr.GetBoolean(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int ReadDevConfigFile(IntPtr L)
    {
        // Called from Lua with colon syntax, obj:ReadDevConfigFile(), which places obj in slot 1;
        // GetNetObjectSelf fetches it as self and receives the type name "DevConfigMgr" along with
        // it.
        DevConfigMgr obj = (DevConfigMgr)LuaScriptMgr.GetNetObjectSelf(L, 1, "DevConfigMgr");
        // The C# method runs on that object; any value or state change it produces stays on the C#
        // side.
        obj.ReadDevConfigFile();
        // No values are pushed, so the Lua call returns nothing.
        return 0;
    }
}
