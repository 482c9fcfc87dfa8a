// Stand-in for UnityEngine.Events (engine not available): UnityAction delegates and UnityEvents whose
// listeners are really called by Invoke, in the order they were added.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public abstract class UnityEventBase
    {
        readonly List<Delegate> calls = new List<Delegate>();

        protected void AddCall(Delegate call) { if (call != null) calls.Add(call); }
        protected void RemoveCall(Delegate call)
        {
            int i = calls.FindIndex(c => c.Equals(call));
            if (i >= 0) calls.RemoveAt(i);
        }
        // A snapshot, so listeners may add or remove listeners while the event runs.
        protected Delegate[] Calls { get { return calls.ToArray(); } }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { AddCall(call); }
        public void RemoveListener(UnityAction call) { RemoveCall(call); }
        public void Invoke() { foreach (UnityAction c in Calls) c(); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { AddCall(call); }
        public void RemoveListener(UnityAction<T0> call) { RemoveCall(call); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> c in Calls) c(arg0); }
    }
}
