/*
 * Publishes the PreloadResType enum to Lua as a table. Each entry pushes one enum value, and
 * IntToEnum turns a number into an enum value.
 */
using System;
using LuaInterface;

public class XG_Game_PreloadResTypeWrap
{
    /// <summary>
    /// The table is static and shared by every Register call, and its names match the enum members
    /// Player (0) through Name (5).
    /// </summary>
    static LuaMethod[] enums = new LuaMethod[]
    {
        new LuaMethod("Player", GetPlayer),
        new LuaMethod("Food", GetFood),
        new LuaMethod("Bubble", GetBubble),
        new LuaMethod("JoyStick", GetJoyStick),
        new LuaMethod("Grass", GetGrass),
        new LuaMethod("Name", GetName),
        new LuaMethod("IntToEnum", IntToEnum),
    };

    public static void Register(IntPtr L)
    {
        // Unlike the class bindings, this registers no fields and no base type, only the enums
        // table.
        LuaScriptMgr.RegisterLib(L, "MELRAVO.Game.PreloadResType", typeof(MELRAVO.Game.PreloadResType), enums);
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetPlayer(IntPtr L)
    {
        LuaScriptMgr.Push(L, MELRAVO.Game.PreloadResType.Player);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetFood(IntPtr L)
    {
        LuaScriptMgr.Push(L, MELRAVO.Game.PreloadResType.Food);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetBubble(IntPtr L)
    {
        LuaScriptMgr.Push(L, MELRAVO.Game.PreloadResType.Bubble);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetJoyStick(IntPtr L)
    {
        LuaScriptMgr.Push(L, MELRAVO.Game.PreloadResType.JoyStick);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetGrass(IntPtr L)
    {
        LuaScriptMgr.Push(L, MELRAVO.Game.PreloadResType.Grass);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetName(IntPtr L)
    {
        LuaScriptMgr.Push(L, MELRAVO.Game.PreloadResType.Name);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int IntToEnum(IntPtr L)
    {
        // lua_tonumber returns a double and the int cast truncates toward zero, so 2.7 becomes 2,
        // which is Bubble; numbers outside 0 to 5 still cast and give an unnamed enum value.
        int value = (int)LuaDLL.lua_tonumber(L, 1);
        MELRAVO.Game.PreloadResType resType = (MELRAVO.Game.PreloadResType)value;
        LuaScriptMgr.Push(L, resType);
        return 1;
    }
}
