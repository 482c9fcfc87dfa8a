// Part of the Unity engine stand-in: the player's frame loop. The host (and tests) call RunFrame to advance
// time and send Start/FixedUpdate/Update/LateUpdate/OnGUI, step coroutines and Invokes, and carry out Destroy.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Each RunFrame sends FixedUpdate exactly once, whatever its length, unlike Unity, which runs
    /// as many fixed steps as the elapsed time holds at the fixed timestep, possibly none or
    /// several in one frame.
    /// </summary>
    public static class EngineLoop
    {
        static readonly List<MonoBehaviour> live = new List<MonoBehaviour>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        internal static void Register(MonoBehaviour b) { live.Add(b); }
        internal static void Unregister(MonoBehaviour b) { live.Remove(b); }
        internal static void ScheduleDestroy(Object o, float at) { pendingDestroy.Add(new KeyValuePair<Object, float>(o, at)); }

        internal static MethodInfo FindMethod(Type type, string name, object arg)
        {
            string key = type.FullName + ":" + name;
            if (methods.TryGetValue(key, out var cached)) return cached;
            MethodInfo found = null;
            for (var t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            return methods[key] = found;
        }

        internal static void Send(MonoBehaviour b, string message, object arg = null)
        {
            var m = FindMethod(b.GetType(), message, arg);
            if (m == null) return;
            try
            {
                var result = m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
                if (result is System.Collections.IEnumerator e) b.StartCoroutine(e);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        static bool Running(MonoBehaviour b) { return !b.destroyed && b.isActiveAndEnabled; }

        /// Runs one player frame of the given length in seconds.
        public static void RunFrame(float deltaTime)
        {
            Time.Advance(deltaTime);
            var now = live.ToArray();
            foreach (var b in now) if (Running(b) && !b.started) { b.started = true; Send(b, "Start"); }
            foreach (var b in now) if (Running(b) && b.started) Send(b, "FixedUpdate");
            foreach (var b in now) if (Running(b) && b.started) Send(b, "Update");
            foreach (var b in now)
                if (!b.destroyed && b.gameObject.activeInHierarchy)
                    foreach (var c in b.coroutines.ToArray()) c.Step(false);
            foreach (var b in now)
            {
                if (!Running(b)) continue;
                foreach (var inv in b.invokes.Where(i => i.at <= Time.time).ToArray())
                {
                    if (inv.rate >= 0f) inv.at += Mathf.Max(inv.rate, 0.0001f); else b.invokes.Remove(inv);
                    var m = FindMethod(b.GetType(), inv.method, null);
                    try { m?.Invoke(b, null); } catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
                }
            }
            foreach (var b in now) if (Running(b) && b.started) Send(b, "LateUpdate");
            GUI.BeginPass();
            foreach (var b in now) if (Running(b) && b.started) Send(b, "OnGUI");
            foreach (var b in now)
                if (!b.destroyed && b.gameObject.activeInHierarchy)
                    foreach (var c in b.coroutines.ToArray()) c.Step(true);
            foreach (var d in pendingDestroy.Where(p => p.Value <= Time.time).ToArray())
            {
                pendingDestroy.Remove(d);
                Object.DestroyImmediate(d.Key);
            }
        }

        /// Sends a message with one argument (OnApplicationPause, OnApplicationQuit...) to every live behaviour.
        public static void Broadcast(string message, object arg = null)
        {
            foreach (var b in live.ToArray()) if (Running(b)) Send(b, message, arg);
        }

        /// Destroys every object and resets time: a fresh scene.
        public static void Reset()
        {
            foreach (var root in GameObject.AllRoots()) Object.DestroyImmediate(root);
            live.Clear();
            pendingDestroy.Clear();
            Time.Reset();
        }
    }
}
