/*
 * Connects Lua scripts to a follow-movement component. Register builds a table of callable methods
 * and a table of fields, each field with a get_/set_ pair, and hands both to
 * LuaScriptMgr.RegisterLib. Field callbacks find the component in Lua stack slot 1, except the two
 * static fields, which are read and written on the type itself. Setters take the assigned value
 * from slot 3. Methods take self from slot 1 and their arguments from slot 2 onward. Apart from
 * the cached Type, nothing here holds state, so the callbacks can run in any order once Register
 * has been called on a state.
 */
using System;
using LuaInterface;

/// <summary>
/// Lua binding for the follow-movement component. It exposes its methods and fields under the same
/// dotted name, so scripts reach them as MELRAVO.Game.Role.FollowMove. Each callback returns the
/// number of values it pushed onto the Lua stack.
/// </summary>
public class XG_Game_Role_FollowMoveWrap
{
	/// <summary>
	/// Scripts can reach the callbacks below only after this has run on the given state L. The
	/// string in each table entry is the exact key Lua code uses, so renaming an entry changes the
	/// script-side API while the C# side still compiles.
	/// </summary>
	public static void Register(IntPtr L)
    {
        // New maps to a callback that only raises an error, so scripts cannot construct the
        // component this way. __eq routes Lua's == on these objects to Lua_Eq.
        LuaMethod[] members = new LuaMethod[]
        {
            new LuaMethod("SetRangeObj", SetRangeObj),
            new LuaMethod("SetTargetPos", SetTargetPos),
            new LuaMethod("SetVelocity", SetVelocity),
            new LuaMethod("SplitMove", SplitMove),
            new LuaMethod("Stop", Stop),
            new LuaMethod("ManualUpdate", ManualUpdate),
            new LuaMethod("New", _CreateXG_Game_Role_FollowMove),
            new LuaMethod("GetClassType", GetClassType),
            new LuaMethod("__eq", Lua_Eq),
        };

        // Each entry pairs a getter with a setter. The pairs for splitRotType and rotSettingCoef
        // act on static members, so a write from any script changes the value seen by every
        // FollowMove.
        LuaField[] fields = new LuaField[]
        {
            new LuaField("arrowTarget", get_arrowTarget, set_arrowTarget),
            new LuaField("arrowSpeed", get_arrowSpeed, set_arrowSpeed),
            new LuaField("dirTarget", get_dirTarget, set_dirTarget),
            new LuaField("rotateTarget", get_rotateTarget, set_rotateTarget),
            new LuaField("rotMoveRatio", get_rotMoveRatio, set_rotMoveRatio),
            new LuaField("rotMoveVarietyRatio", get_rotMoveVarietyRatio, set_rotMoveVarietyRatio),
            new LuaField("splitRotType", get_splitRotType, set_splitRotType),
            new LuaField("rotSettingCoef", get_rotSettingCoef, set_rotSettingCoef),
            new LuaField("dtType", get_dtType, set_dtType),
            new LuaField("acceptData", get_acceptData, set_acceptData),
        };

        LuaScriptMgr.RegisterLib(L, "MELRAVO.Game.Role.FollowMove", typeof(MELRAVO.Game.Role.FollowMove), members, fields, typeof(UnityEngine.MonoBehaviour));
    }

    /// <summary>
    /// Pushed by GetClassType, so scripts get the Type object rather than a name string.
    /// </summary>
    static Type classType = typeof(MELRAVO.Game.Role.FollowMove);

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int _CreateXG_Game_Role_FollowMove(IntPtr L)
    {
        // Raises a Lua error carrying this message, so a script that calls FollowMove.New gets
        // this error instead of an instance.
        LuaDLL.luaL_error(L, "MELRAVO.Game.Role.FollowMove class does not have a constructor function");
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetClassType(IntPtr L)
    {
        LuaScriptMgr.Push(L, classType);
        // One value, the Type, was pushed, hence 1.
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_arrowTarget(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        MELRAVO.Game.Role.FollowMove obj = (MELRAVO.Game.Role.FollowMove)o;

        // A null object is reported in one of two wordings. If slot 1 is a table, the key is
        // reported as a member that does not exist. Otherwise the script indexed nil. Both
        // branches raise a Lua error through luaL_error with the member name in the text.
        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name arrowTarget");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index arrowTarget on a nil value");
            }
        }

        // Pushes the Transform reference held in the field. The return value of 1 tells Lua that
        // one result is on the stack.
        LuaScriptMgr.Push(L, obj.arrowTarget);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_arrowSpeed(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        MELRAVO.Game.Role.FollowMove obj = (MELRAVO.Game.Role.FollowMove)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name arrowSpeed");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index arrowSpeed on a nil value");
            }
        }

        // The float field reaches Lua as an ordinary number.
        LuaScriptMgr.Push(L, obj.arrowSpeed);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_dirTarget(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        MELRAVO.Game.Role.FollowMove obj = (MELRAVO.Game.Role.FollowMove)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name dirTarget");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index dirTarget on a nil value");
            }
        }

        // Same null handling as get_arrowTarget, applied to the direction Transform.
        LuaScriptMgr.Push(L, obj.dirTarget);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_rotateTarget(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        MELRAVO.Game.Role.FollowMove obj = (MELRAVO.Game.Role.FollowMove)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name rotateTarget");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index rotateTarget on a nil value");
            }
        }

        LuaScriptMgr.Push(L, obj.rotateTarget);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_rotMoveRatio(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        MELRAVO.Game.Role.FollowMove obj = (MELRAVO.Game.Role.FollowMove)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name rotMoveRatio");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index rotMoveRatio on a nil value");
            }
        }

        // The value is read fresh from the instance on every access, so a script that caches it
        // will not see later changes made in C#.
        LuaScriptMgr.Push(L, obj.rotMoveRatio);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_rotMoveVarietyRatio(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        MELRAVO.Game.Role.FollowMove obj = (MELRAVO.Game.Role.FollowMove)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name rotMoveVarietyRatio");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index rotMoveVarietyRatio on a nil value");
            }
        }

        LuaScriptMgr.Push(L, obj.rotMoveVarietyRatio);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_splitRotType(IntPtr L)
    {
        // No instance is read from the stack because splitRotType is static. The same value comes
        // back whichever FollowMove, or even table, the script indexed.
        LuaScriptMgr.Push(L, MELRAVO.Game.Role.FollowMove.splitRotType);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_rotSettingCoef(IntPtr L)
    {
        // Static like splitRotType, so slot 1 is ignored here as well.
        LuaScriptMgr.Push(L, MELRAVO.Game.Role.FollowMove.rotSettingCoef);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_dtType(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        MELRAVO.Game.Role.FollowMove obj = (MELRAVO.Game.Role.FollowMove)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name dtType");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index dtType on a nil value");
            }
        }

        // The int field is pushed as a Lua number, for example 2 arrives in Lua as 2.
        LuaScriptMgr.Push(L, obj.dtType);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_acceptData(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        MELRAVO.Game.Role.FollowMove obj = (MELRAVO.Game.Role.FollowMove)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name acceptData");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index acceptData on a nil value");
            }
        }

        // The bool field is pushed as a Lua boolean, not as 0 or 1.
        LuaScriptMgr.Push(L, obj.acceptData);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_arrowTarget(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        MELRAVO.Game.Role.FollowMove obj = (MELRAVO.Game.Role.FollowMove)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name arrowTarget");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index arrowTarget on a nil value");
            }
        }

        // Slot 3 holds the assigned value, and GetUnityObject converts it to a Transform. The
        // return value is 0 because a setter pushes nothing back.
        obj.arrowTarget = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Transform));
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_arrowSpeed(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        MELRAVO.Game.Role.FollowMove obj = (MELRAVO.Game.Role.FollowMove)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name arrowSpeed");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index arrowSpeed on a nil value");
            }
        }

        // GetNumber yields a double that is narrowed to float, so a value such as 0.1 is stored as
        // the nearest float rather than exactly.
        obj.arrowSpeed = (float)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_dirTarget(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        MELRAVO.Game.Role.FollowMove obj = (MELRAVO.Game.Role.FollowMove)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name dirTarget");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index dirTarget on a nil value");
            }
        }

        // Slot 3 is converted the same way as in set_arrowTarget.
        obj.dirTarget = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Transform));
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_rotateTarget(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        MELRAVO.Game.Role.FollowMove obj = (MELRAVO.Game.Role.FollowMove)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name rotateTarget");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index rotateTarget on a nil value");
            }
        }

        obj.rotateTarget = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Transform));
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_rotMoveRatio(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        MELRAVO.Game.Role.FollowMove obj = (MELRAVO.Game.Role.FollowMove)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name rotMoveRatio");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index rotMoveRatio on a nil value");
            }
        }

        // Narrowed to float like arrowSpeed. No range check is done here, so any number the script
        // passes is stored.
        obj.rotMoveRatio = (float)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_rotMoveVarietyRatio(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        MELRAVO.Game.Role.FollowMove obj = (MELRAVO.Game.Role.FollowMove)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name rotMoveVarietyRatio");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index rotMoveVarietyRatio on a nil value");
            }
        }

        // Same float narrowing as rotMoveRatio, with no range check.
        obj.rotMoveVarietyRatio = (float)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_splitRotType(IntPtr L)
    {
        // Writes a static field, so the value applies to every FollowMove at once. The cast to
        // Int32 truncates toward zero, so 2.9 becomes 2 and -2.9 becomes -2.
        MELRAVO.Game.Role.FollowMove.splitRotType = (Int32)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_rotSettingCoef(IntPtr L)
    {
        // Static float, shared by all instances and narrowed from the Lua number.
        MELRAVO.Game.Role.FollowMove.rotSettingCoef = (float)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_dtType(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        MELRAVO.Game.Role.FollowMove obj = (MELRAVO.Game.Role.FollowMove)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name dtType");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index dtType on a nil value");
            }
        }

        // Per-instance int that truncates like splitRotType, for example 1.5 becomes 1.
        obj.dtType = (Int32)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_acceptData(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        MELRAVO.Game.Role.FollowMove obj = (MELRAVO.Game.Role.FollowMove)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name acceptData");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index acceptData on a nil value");
            }
        }

        // GetBoolean converts slot 3 into the C# bool.
        obj.acceptData = LuaScriptMgr.GetBoolean(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int SetRangeObj(IntPtr L)
    {
        // Methods expect self in slot 1, so scripts call them with colon syntax, as in
        // obj:SetRangeObj(r). GetUnityObjectSelf also receives the type name.
        MELRAVO.Game.Role.FollowMove obj = (MELRAVO.Game.Role.FollowMove)LuaScriptMgr.GetUnityObjectSelf(L, 1, "MELRAVO.Game.Role.FollowMove");
        // GetNetObject converts slot 2 to the ICircleRange interface type before it is passed on.
        MELRAVO.Game.Base.ICircleRange arg0 = (MELRAVO.Game.Base.ICircleRange)LuaScriptMgr.GetNetObject(L, 2, typeof(MELRAVO.Game.Base.ICircleRange));
        obj.SetRangeObj(arg0);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int SetTargetPos(IntPtr L)
    {
        MELRAVO.Game.Role.FollowMove obj = (MELRAVO.Game.Role.FollowMove)LuaScriptMgr.GetUnityObjectSelf(L, 1, "MELRAVO.Game.Role.FollowMove");
        // GetVector3 builds the position from slot 2.
        UnityEngine.Vector3 arg0 = LuaScriptMgr.GetVector3(L, 2);
        obj.SetTargetPos(arg0);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int SetVelocity(IntPtr L)
    {
        MELRAVO.Game.Role.FollowMove obj = (MELRAVO.Game.Role.FollowMove)LuaScriptMgr.GetUnityObjectSelf(L, 1, "MELRAVO.Game.Role.FollowMove");
        // Read from slot 2 like the position in SetTargetPos.
        UnityEngine.Vector3 arg0 = LuaScriptMgr.GetVector3(L, 2);
        obj.SetVelocity(arg0);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int SplitMove(IntPtr L)
    {
        MELRAVO.Game.Role.FollowMove obj = (MELRAVO.Game.Role.FollowMove)LuaScriptMgr.GetUnityObjectSelf(L, 1, "MELRAVO.Game.Role.FollowMove");
        // The five integers come from slots 2 to 6 in the same order as SplitMove's parameters,
        // and each is truncated toward zero. For example, passing 3.7 as the first one gives 3.
        Int32 arg0 = (Int32)LuaScriptMgr.GetNumber(L, 2);
        Int32 arg1 = (Int32)LuaScriptMgr.GetNumber(L, 3);
        Int32 arg2 = (Int32)LuaScriptMgr.GetNumber(L, 4);
        Int32 arg3 = (Int32)LuaScriptMgr.GetNumber(L, 5);
        Int32 arg4 = (Int32)LuaScriptMgr.GetNumber(L, 6);
        obj.SplitMove(arg0, arg1, arg2, arg3, arg4);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int Stop(IntPtr L)
    {
        MELRAVO.Game.Role.FollowMove obj = (MELRAVO.Game.Role.FollowMove)LuaScriptMgr.GetUnityObjectSelf(L, 1, "MELRAVO.Game.Role.FollowMove");
        // Takes no arguments beyond self and pushes nothing.
        obj.Stop();
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int ManualUpdate(IntPtr L)
    {
        MELRAVO.Game.Role.FollowMove obj = (MELRAVO.Game.Role.FollowMove)LuaScriptMgr.GetUnityObjectSelf(L, 1, "MELRAVO.Game.Role.FollowMove");
        // The float in slot 2 is passed straight to ManualUpdate, so the script chooses the value
        // for each call.
        float arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
        obj.ManualUpdate(arg0);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int Lua_Eq(IntPtr L)
    {
        // `as` turns any value that is not a UnityEngine.Object into null instead of throwing. As
        // a result, two such values compare equal below.
        UnityEngine.Object arg0 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
        UnityEngine.Object arg1 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
        // UnityEngine.Object overloads ==, so a destroyed component also compares equal to null
        // here, not only a missing one.
        bool o = arg0 == arg1;
        LuaScriptMgr.Push(L, o);
        return 1;
    }
}
