using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using LuaInterface;

/// <summary>
/// The delegate an add made for each Lua function on each event or web view, so that the remove given
/// the same Lua function removes that delegate (a new one would equal nothing the event holds).
/// Kept only as long as the event or web view lives.
/// </summary>
static class LuaEventListeners
{
    static readonly ConditionalWeakTable<object, List<KeyValuePair<LuaFunction, Delegate>>> added = new ConditionalWeakTable<object, List<KeyValuePair<LuaFunction, Delegate>>>();

    public static void Add(object evt, LuaFunction func, Delegate call)
    {
        added.GetOrCreateValue(evt).Add(new KeyValuePair<LuaFunction, Delegate>(func, call));
    }

    public static T Take<T>(object evt, LuaFunction func) where T : class
    {
        List<KeyValuePair<LuaFunction, Delegate>> calls;
        if (!added.TryGetValue(evt, out calls)) return null;
        int i = calls.FindIndex(c => c.Value is T && c.Key.Equals(func));
        if (i < 0) return null;
        Delegate call = calls[i].Value;
        calls.RemoveAt(i);
        return call as T;
    }
}
