/*
 * Listeners live in one static dictionary from event key to a list kept in the order added;
 * AddEventListener creates a list on first use, and RemoveEventListener never drops it.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Game-wide events: TriggerEvent calls every listener added for that event with the event's
/// arguments.
/// </summary>
public static class EventDispatcher
{
    private static readonly Dictionary<object, List<Action<object[]>>> _listeners = new Dictionary<object, List<Action<object[]>>>();

    public static void AddEventListener(object evt, Action<object[]> listener)
    {
        List<Action<object[]>> list;
        // Keys match by Equals, so boxed enum values of the same value share a list, and adding a
        // listener twice runs it twice.
        if (!_listeners.TryGetValue(evt, out list))
        {
            list = new List<Action<object[]>>();
            _listeners[evt] = list;
        }
        list.Add(listener);
    }

    public static void RemoveEventListener(object evt, Action<object[]> listener)
    {
        List<Action<object[]>> list;
        if (_listeners.TryGetValue(evt, out list))
        {
            list.Remove(listener);
        }
    }

    public static void TriggerEvent(object evt, params object[] args)
    {
        List<Action<object[]>> list;
        if (!_listeners.TryGetValue(evt, out list))
        {
            return;
        }
        // Looping over a copy lets listeners add or remove listeners during the call; a listener
        // removed before its turn still runs in this dispatch.
        foreach (Action<object[]> listener in list.ToArray())
        {
            listener(args);
        }
    }
}
