/*
 * Exposes BubbleController components to Lua. Register publishes SetBubbleID, a blocked
 * constructor, GetClassType and an __eq metamethod, plus field accessors for bubbleID, ownerRoleID
 * and the read-only center and radius. Each accessor reads the receiver from slot 1 and raises a
 * Lua error when that receiver is null. The error message differs for a table that lacks the
 * member and for a nil receiver, and the setters take the new value from slot 3.
 */
using System;
using UnityEngine;
using LuaInterface;

public class XG_Game_Prop_BubbleControllerWrap
{
    static Type classType = typeof(MELRAVO.Game.Prop.BubbleController);

    public static void Register(IntPtr L)
    {
        // __eq is Lua's equality metamethod, so == between two bound components runs Lua_Eq
        // instead of comparing userdata identity.
        LuaMethod[] regs = new LuaMethod[]
        {
            new LuaMethod("SetBubbleID", SetBubbleID),
            new LuaMethod("New", _CreateXG_Game_Prop_BubbleController),
            new LuaMethod("GetClassType", GetClassType),
            new LuaMethod("__eq", Lua_Eq),
        };

        // center and radius pass null as their setter, which leaves them read-only from Lua.
        LuaField[] fields = new LuaField[]
        {
            new LuaField("bubbleID", get_bubbleID, set_bubbleID),
            new LuaField("ownerRoleID", get_ownerRoleID, set_ownerRoleID),
            new LuaField("center", get_center, null),
            new LuaField("radius", get_radius, null),
        };

        // Registers with MonoBehaviour as the base type, because the class is a component.
        LuaScriptMgr.RegisterLib(L, "MELRAVO.Game.Prop.BubbleController", typeof(MELRAVO.Game.Prop.BubbleController), regs, fields, typeof(MonoBehaviour));
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int _CreateXG_Game_Prop_BubbleController(IntPtr L)
    {
        LuaDLL.luaL_error(L, "MELRAVO.Game.Prop.BubbleController class does not have a constructor function");
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetClassType(IntPtr L)
    {
        LuaScriptMgr.Push(L, classType);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_bubbleID(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        // This is a reference cast, so a non-null object of another type throws
        // InvalidCastException here and never reaches the error branch.
        MELRAVO.Game.Prop.BubbleController obj = (MELRAVO.Game.Prop.BubbleController)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            // A table receiver means the member name was not found on it; any other receiver,
            // including nil, gets the index-on-nil message.
            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name bubbleID");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index bubbleID on a nil value");
            }
        }

        LuaScriptMgr.Push(L, obj.bubbleID);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_ownerRoleID(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        MELRAVO.Game.Prop.BubbleController obj = (MELRAVO.Game.Prop.BubbleController)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name ownerRoleID");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index ownerRoleID on a nil value");
            }
        }

        LuaScriptMgr.Push(L, obj.ownerRoleID);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_center(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        MELRAVO.Game.Prop.BubbleController obj = (MELRAVO.Game.Prop.BubbleController)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name center");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index center on a nil value");
            }
        }

        // center is read from the transform on each access, so it follows the bubble as it moves.
        LuaScriptMgr.Push(L, obj.center);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_radius(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        MELRAVO.Game.Prop.BubbleController obj = (MELRAVO.Game.Prop.BubbleController)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name radius");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index radius on a nil value");
            }
        }

        // radius is likewise recomputed on each read as half of localScale.x.
        LuaScriptMgr.Push(L, obj.radius);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_bubbleID(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        MELRAVO.Game.Prop.BubbleController obj = (MELRAVO.Game.Prop.BubbleController)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name bubbleID");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index bubbleID on a nil value");
            }
        }

        // In the __newindex calling order (object, key, value), slot 3 holds the value; the int
        // cast truncates, so 4.9 stores 4.
        obj.bubbleID = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_ownerRoleID(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        MELRAVO.Game.Prop.BubbleController obj = (MELRAVO.Game.Prop.BubbleController)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name ownerRoleID");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index ownerRoleID on a nil value");
            }
        }

        // The slot-3 rule of set_bubbleID applies here too; ownerRoleID stays at -1 on the
        // component until a script or SetBubbleID assigns it.
        obj.ownerRoleID = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int SetBubbleID(IntPtr L)
    {
        // Reads the receiver through the Unity-object form of the self lookup, because
        // BubbleController is a component.
        MELRAVO.Game.Prop.BubbleController obj = (MELRAVO.Game.Prop.BubbleController)LuaScriptMgr.GetUnityObjectSelf(L, 1, "MELRAVO.Game.Prop.BubbleController");
        int bubbleID = (int)LuaScriptMgr.GetNumber(L, 2);
        int ownerRoleID = (int)LuaScriptMgr.GetNumber(L, 3);
        obj.SetBubbleID(ownerRoleID, bubbleID);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int Lua_Eq(IntPtr L)
    {
        // A side that is not a UnityEngine.Object becomes null through the as cast.
        UnityEngine.Object left = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
        UnityEngine.Object right = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
        // UnityEngine.Object overloads ==, so a destroyed component compares equal to nil, and two
        // references to the same live component compare equal.
        bool equal = left == right;
        LuaScriptMgr.Push(L, equal);
        return 1;
    }
}
