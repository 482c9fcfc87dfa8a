/*
 * Binds PreloadReses to Lua. Scripts get the shared object through Instance and then call Preload
 * with a completion callback, or GetRes with an enum value. Preload accepts either a Lua function
 * or an Action object in slot 2 and turns it into the Action that the C# method expects.
 */
using System;
using LuaInterface;

public class XG_Game_PreloadResesWrap
{
    static Type classType = typeof(MELRAVO.Game.PreloadReses);

    public static void Register(IntPtr L)
    {
        LuaMethod[] regs = new LuaMethod[]
        {
            new LuaMethod("Preload", Preload),
            new LuaMethod("GetRes", GetRes),
            new LuaMethod("New", _CreateXG_Game_PreloadReses),
            new LuaMethod("GetClassType", GetClassType),
        };

        LuaField[] fields = new LuaField[]
        {
            new LuaField("Instance", get_Instance, null),
        };

        LuaScriptMgr.RegisterLib(L, "MELRAVO.Game.PreloadReses", typeof(MELRAVO.Game.PreloadReses), regs, fields, typeof(object));
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int _CreateXG_Game_PreloadReses(IntPtr L)
    {
        // Raises a Lua error, because PreloadReses can be reached only through Instance.
        LuaDLL.luaL_error(L, "MELRAVO.Game.PreloadReses class does not have a constructor function");
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetClassType(IntPtr L)
    {
        LuaScriptMgr.Push(L, classType);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_Instance(IntPtr L)
    {
        LuaScriptMgr.PushObject(L, MELRAVO.Game.PreloadReses.Instance);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int Preload(IntPtr L)
    {
        MELRAVO.Game.PreloadReses obj = (MELRAVO.Game.PreloadReses)LuaScriptMgr.GetNetObjectSelf(L, 1, "MELRAVO.Game.PreloadReses");
        Action done = null;
        LuaTypes funcType = LuaDLL.lua_type(L, 2);

        // Any value in slot 2 that is not a Lua function is read as an existing .NET Action
        // object.
        if (funcType != LuaTypes.LUA_TFUNCTION)
        {
            done = (Action)LuaScriptMgr.GetNetObject(L, 2, typeof(Action));
        }
        else
        {
            // A Lua function is wrapped in a closure, so PreloadReses.Preload can call it through
            // done with no arguments once loading reports back.
            LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 2);
            done = () =>
            {
                func.Call();
            };
        }

        obj.Preload(done);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetRes(IntPtr L)
    {
        MELRAVO.Game.PreloadReses obj = (MELRAVO.Game.PreloadReses)LuaScriptMgr.GetNetObjectSelf(L, 1, "MELRAVO.Game.PreloadReses");
        // Slot 2 holds a pushed PreloadResType value, such as MELRAVO.Game.PreloadResType.Grass
        // from the enum binding.
        MELRAVO.Game.PreloadResType resType = (MELRAVO.Game.PreloadResType)LuaScriptMgr.GetNetObject(L, 2, typeof(MELRAVO.Game.PreloadResType));
        UnityEngine.Object res = obj.GetRes(resType);
        LuaScriptMgr.Push(L, res);
        return 1;
    }
}
