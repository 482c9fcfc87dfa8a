/*
 * Exposes MapUtils to Lua as a library table. Register binds each method name to a static
 * callback, and each callback reads its arguments from numbered Lua stack slots. It then calls the
 * shared MapUtils object, pushes the results and returns how many values it pushed. Lua cannot
 * construct MapUtils and reaches it only through the Instance field.
 */
using System;
using UnityEngine;
using LuaInterface;

public class XG_Game_Map_MapUtilsWrap
{
    static Type classType = typeof(MELRAVO.Game.Map.MapUtils);

    public static void Register(IntPtr L)
    {
        LuaMethod[] regs = new LuaMethod[]
        {
            new LuaMethod("GetMapRangeMin", GetMapRangeMin),
            new LuaMethod("GetMapRangeMax", GetMapRangeMax),
            new LuaMethod("HandleAfterMapLoaded", HandleAfterMapLoaded),
            new LuaMethod("ClampRangeObjPos", ClampRangeObjPos),
            new LuaMethod("New", _CreateXG_Game_Map_MapUtils),
            new LuaMethod("GetClassType", GetClassType),
        };

        LuaField[] fields = new LuaField[]
        {
            new LuaField("Instance", get_Instance, null),
        };

        // Registers the table under the full dotted name, with object as the base type.
        LuaScriptMgr.RegisterLib(L, "MELRAVO.Game.Map.MapUtils", typeof(MELRAVO.Game.Map.MapUtils), regs, fields, typeof(object));
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int _CreateXG_Game_Map_MapUtils(IntPtr L)
    {
        // luaL_error raises a Lua error, so New never produces an object, and scripts use Instance
        // instead.
        LuaDLL.luaL_error(L, "MELRAVO.Game.Map.MapUtils class does not have a constructor function");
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
        LuaScriptMgr.PushObject(L, MELRAVO.Game.Map.MapUtils.Instance);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetMapRangeMin(IntPtr L)
    {
        // Slot 1 is the receiver, as a colon call such as MapUtils.Instance:GetMapRangeMin()
        // passes it.
        MELRAVO.Game.Map.MapUtils obj = (MELRAVO.Game.Map.MapUtils)LuaScriptMgr.GetNetObjectSelf(L, 1, "MELRAVO.Game.Map.MapUtils");
        Vector3 result = obj.GetMapRangeMin();
        LuaScriptMgr.Push(L, result);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetMapRangeMax(IntPtr L)
    {
        MELRAVO.Game.Map.MapUtils obj = (MELRAVO.Game.Map.MapUtils)LuaScriptMgr.GetNetObjectSelf(L, 1, "MELRAVO.Game.Map.MapUtils");
        Vector3 result = obj.GetMapRangeMax();
        LuaScriptMgr.Push(L, result);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int HandleAfterMapLoaded(IntPtr L)
    {
        MELRAVO.Game.Map.MapUtils obj = (MELRAVO.Game.Map.MapUtils)LuaScriptMgr.GetNetObjectSelf(L, 1, "MELRAVO.Game.Map.MapUtils");
        // Slot 2 must hold a GameObject, after the receiver in slot 1.
        GameObject map = (GameObject)LuaScriptMgr.GetUnityObject(L, 2, typeof(GameObject));
        obj.HandleAfterMapLoaded(map);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int ClampRangeObjPos(IntPtr L)
    {
        MELRAVO.Game.Map.MapUtils obj = (MELRAVO.Game.Map.MapUtils)LuaScriptMgr.GetNetObjectSelf(L, 1, "MELRAVO.Game.Map.MapUtils");
        MELRAVO.Game.Base.ICircleRange range = (MELRAVO.Game.Base.ICircleRange)LuaScriptMgr.GetNetObject(L, 2, typeof(MELRAVO.Game.Base.ICircleRange));
        Vector3 pos = LuaScriptMgr.GetVector3(L, 3);
        // Lua has no ref parameters, so the possibly adjusted pos is pushed after result as a
        // second return value; a script reads both with local r, p = utils:ClampRangeObjPos(range,
        // pos).
        Vector3 result = obj.ClampRangeObjPos(range, ref pos);
        LuaScriptMgr.Push(L, result);
        LuaScriptMgr.Push(L, pos);
        return 2;
    }
}
