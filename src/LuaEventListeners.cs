using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using LuaInterface;

/// <summary>
/// The delegate AddListener made for each Lua function on each event, so that RemoveListener given
/// the same Lua function removes that delegate (a new one would equal nothing the event holds).
/// Kept only as long as the event lives.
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
        int i = calls.FindIndex(c => c.Key.Equals(func));
        if (i < 0) return null;
        Delegate call = calls[i].Value;
        calls.RemoveAt(i);
        return call as T;
    }
}
