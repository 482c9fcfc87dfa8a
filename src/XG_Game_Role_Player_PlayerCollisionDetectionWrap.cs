/*
 * Exposes the player collision-detection component to Lua scripts. Register lists one callable
 * method plus New, GetClassType and __eq, and three fields backed by get_/set_ pairs. Field
 * callbacks find the component in Lua stack slot 1, and setters read the assigned value from slot
 * 3. ReqCollidePlayer_ForDebug takes only self, so it needs nothing else on the stack.
 */
using System;
using LuaInterface;

public class XG_Game_Role_Player_PlayerCollisionDetectionWrap
{
	/// <summary>
	/// The strings in both tables become the keys scripts use. Register must run on a state L
	/// before any of these callbacks can be reached from it.
	/// </summary>
	public static void Register(IntPtr L)
    {
        LuaMethod[] members = new LuaMethod[]
        {
            new LuaMethod("ReqCollidePlayer_ForDebug", ReqCollidePlayer_ForDebug),
            new LuaMethod("New", _CreateXG_Game_Role_Player_PlayerCollisionDetection),
            new LuaMethod("GetClassType", GetClassType),
            new LuaMethod("__eq", Lua_Eq),
        };

        // All three fields are per-instance. None is static, so every getter and setter needs the
        // component in slot 1.
        LuaField[] fields = new LuaField[]
        {
            new LuaField("player", get_player, set_player),
            new LuaField("playerCheckFreq", get_playerCheckFreq, set_playerCheckFreq),
            new LuaField("DEBUG_collideTargetID", get_DEBUG_collideTargetID, set_DEBUG_collideTargetID),
        };

        LuaScriptMgr.RegisterLib(L, "MELRAVO.Game.Role.Player.PlayerCollisionDetection", typeof(MELRAVO.Game.Role.Player.PlayerCollisionDetection), members, fields, typeof(UnityEngine.MonoBehaviour));
    }

    static Type classType = typeof(MELRAVO.Game.Role.Player.PlayerCollisionDetection);

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int _CreateXG_Game_Role_Player_PlayerCollisionDetection(IntPtr L)
    {
        // Raises a Lua error, so scripts cannot create the component through New.
        LuaDLL.luaL_error(L, "MELRAVO.Game.Role.Player.PlayerCollisionDetection class does not have a constructor function");
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetClassType(IntPtr L)
    {
        LuaScriptMgr.Push(L, classType);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_player(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        MELRAVO.Game.Role.Player.PlayerCollisionDetection obj = (MELRAVO.Game.Role.Player.PlayerCollisionDetection)o;

        // The type check on slot 1 only changes the wording of the error. If slot 1 is a table,
        // the message names an unknown member. Otherwise it reports indexing nil. Both raise a Lua
        // error through luaL_error.
        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name player");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index player on a nil value");
            }
        }

        // Pushes the Player reference and returns 1 for that single value.
        LuaScriptMgr.Push(L, obj.player);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_playerCheckFreq(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        MELRAVO.Game.Role.Player.PlayerCollisionDetection obj = (MELRAVO.Game.Role.Player.PlayerCollisionDetection)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name playerCheckFreq");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index playerCheckFreq on a nil value");
            }
        }

        // The int is pushed as a Lua number.
        LuaScriptMgr.Push(L, obj.playerCheckFreq);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_DEBUG_collideTargetID(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        MELRAVO.Game.Role.Player.PlayerCollisionDetection obj = (MELRAVO.Game.Role.Player.PlayerCollisionDetection)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name DEBUG_collideTargetID");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index DEBUG_collideTargetID on a nil value");
            }
        }

        LuaScriptMgr.Push(L, obj.DEBUG_collideTargetID);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_player(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        MELRAVO.Game.Role.Player.PlayerCollisionDetection obj = (MELRAVO.Game.Role.Player.PlayerCollisionDetection)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name player");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index player on a nil value");
            }
        }

        // GetUnityObject converts slot 3 to a Player before it is assigned.
        obj.player = (MELRAVO.Game.Role.Player.Player)LuaScriptMgr.GetUnityObject(L, 3, typeof(MELRAVO.Game.Role.Player.Player));
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_playerCheckFreq(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        MELRAVO.Game.Role.Player.PlayerCollisionDetection obj = (MELRAVO.Game.Role.Player.PlayerCollisionDetection)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name playerCheckFreq");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index playerCheckFreq on a nil value");
            }
        }

        // The cast to Int32 truncates toward zero, so assigning 10.7 stores 10.
        obj.playerCheckFreq = (Int32)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_DEBUG_collideTargetID(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        MELRAVO.Game.Role.Player.PlayerCollisionDetection obj = (MELRAVO.Game.Role.Player.PlayerCollisionDetection)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name DEBUG_collideTargetID");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index DEBUG_collideTargetID on a nil value");
            }
        }

        // Truncated the same way, so 42.0 and 42.9 both store 42.
        obj.DEBUG_collideTargetID = (Int32)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int ReqCollidePlayer_ForDebug(IntPtr L)
    {
        // Self comes from slot 1 via GetUnityObjectSelf, which also gets the type name. No other
        // argument is read.
        MELRAVO.Game.Role.Player.PlayerCollisionDetection obj = (MELRAVO.Game.Role.Player.PlayerCollisionDetection)LuaScriptMgr.GetUnityObjectSelf(L, 1, "MELRAVO.Game.Role.Player.PlayerCollisionDetection");
        obj.ReqCollidePlayer_ForDebug();
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int Lua_Eq(IntPtr L)
    {
        // Non-Unity values become null through `as`, so comparing two of them yields true.
        UnityEngine.Object arg0 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
        UnityEngine.Object arg1 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
        // Uses UnityEngine.Object's overloaded ==, so a destroyed object equals null. The boolean
        // result is pushed and 1 is returned.
        bool o = arg0 == arg1;
        LuaScriptMgr.Push(L, o);
        return 1;
    }
}
