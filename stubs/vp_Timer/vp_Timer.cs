// Replacement for UFPS's vp_Timer (absent): In(delay, callback[, handle]) calls the callback once the
// engine's game time (Time.time) has moved on by the delay, from the Update of a "Timers" object that it
// creates when needed (timers go with that object when the scene is cleared). A Handle cancels the timer
// it was given to; binding a handle again cancels its earlier timer. CancelAll(name) cancels every
// pending timer whose callback is the method of that name.
using System.Collections.Generic;
using UnityEngine;

public class vp_Timer : MonoBehaviour
{
    public delegate void Callback();

    public class Handle
    {
        internal Event bound;
        public void Cancel()
        {
            if (bound != null) bound.cancelled = true;
            bound = null;
        }
    }

    internal class Event
    {
        public Callback callback;
        public float due;
        public bool cancelled;
    }

    static vp_Timer runner;
    readonly List<Event> events = new List<Event>();

    public static void In(float delay, Callback callback, Handle timerHandle = null)
    {
        if (callback == null) return;
        if (runner == null) runner = new GameObject("Timers").AddComponent<vp_Timer>();
        var e = new Event { callback = callback, due = Time.time + delay };
        if (timerHandle != null) { timerHandle.Cancel(); timerHandle.bound = e; }
        runner.events.Add(e);
    }

    public static void CancelAll(string methodName)
    {
        if (runner == null) return;
        foreach (var e in runner.events)
            if (e.callback.Method.Name == methodName) e.cancelled = true;
    }

    void Update()
    {
        foreach (var e in events.ToArray())
        {
            if (e.cancelled) { events.Remove(e); continue; }
            if (e.due > Time.time) continue;
            events.Remove(e);
            e.cancelled = true;
            try { e.callback(); }
            catch (System.Exception ex) { Debug.LogException(ex); }
        }
    }
}
