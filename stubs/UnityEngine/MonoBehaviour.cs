// Stand-in for UnityEngine.MonoBehaviour (engine not available): lifecycle messages, coroutines, Invoke.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        bool awoken, onEnabledCalled;
        internal bool started;
        internal List<Coroutine> coroutines = new List<Coroutine>();
        internal List<InvokeEntry> invokes = new List<InvokeEntry>();

        internal class InvokeEntry { public string method; public float at; public float rate; }

        internal override void OnCloned()
        {
            awoken = onEnabledCalled = started = false;
            coroutines = new List<Coroutine>();
            invokes = new List<InvokeEntry>();
        }

        internal void Activate()
        {
            if (destroyed) return;
            if (!awoken)
            {
                awoken = true;
                EngineLoop.Register(this);
                EngineLoop.Send(this, "Awake");
            }
            if (enabled && !onEnabledCalled && gameObject.activeInHierarchy)
            {
                onEnabledCalled = true;
                EngineLoop.Send(this, "OnEnable");
            }
        }

        internal void Deactivate()
        {
            if (onEnabledCalled)
            {
                onEnabledCalled = false;
                EngineLoop.Send(this, "OnDisable");
            }
            if (!gameObject.activeInHierarchy) StopAllCoroutines();
        }

        internal void Destroyed()
        {
            StopAllCoroutines();
            invokes.Clear();
            if (awoken) EngineLoop.Send(this, "OnDestroy");
            EngineLoop.Unregister(this);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            var c = new Coroutine(this, routine);
            coroutines.Add(c);
            c.Step(false);
            if (c.done) coroutines.Remove(c);
            return c;
        }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = EngineLoop.FindMethod(GetType(), methodName, value);
            return StartCoroutine((IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }));
        }
        public void StopCoroutine(Coroutine routine) { if (routine != null) { routine.done = true; coroutines.Remove(routine); } }
        public void StopAllCoroutines()
        {
            foreach (var c in coroutines) c.done = true;
            coroutines.Clear();
        }

        public void Invoke(string methodName, float time) { invokes.Add(new InvokeEntry { method = methodName, at = Time.time + time, rate = -1f }); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { invokes.Add(new InvokeEntry { method = methodName, at = Time.time + time, rate = repeatRate }); }
        public void CancelInvoke() { invokes.Clear(); }
        public void CancelInvoke(string methodName) { invokes.RemoveAll(i => i.method == methodName); }
    }
}
