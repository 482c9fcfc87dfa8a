// Stand-in for Unity's coroutine types (engine not available): nested enumerators and the yield instructions;
// as in Unity, a yielded WWW resumes on a later frame at the earliest, even when it is already done.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        object waitFor;
        int waitFrame = -1;
        float waitUntil;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Push(routine); }

        bool Waiting(bool endOfFrame)
        {
            switch (waitFor)
            {
                case null: return Time.frameCount <= waitFrame;
                case WaitForSeconds w: return Time.frameCount <= waitFrame || Time.time < waitUntil;
                case WaitForEndOfFrame w: return !endOfFrame && Time.frameCount <= waitFrame;
                case Coroutine c: return !c.done;
                case WWW w: return Time.frameCount <= waitFrame || !w.isDone;
                case CustomYieldInstruction c: return c.keepWaiting;
                case AsyncOperation a: return !a.isDone;
                default: return Time.frameCount <= waitFrame;
            }
        }

        internal void Step(bool endOfFrame)
        {
            if (done || (waitFor is WaitForEndOfFrame) != endOfFrame) return;
            if (Waiting(endOfFrame)) return;
            while (!done)
            {
                var top = stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); done = true; break; }
                if (!moved)
                {
                    stack.Pop();
                    if (stack.Count == 0) done = true;
                    continue;
                }
                var y = top.Current;
                if (y is IEnumerator nested && !(y is WWW)) { stack.Push(nested); continue; }
                waitFor = y;
                waitFrame = Time.frameCount;
                if (y is WaitForSeconds ws) waitUntil = Time.time + ws.seconds;
                break;
            }
            if (done) owner.coroutines.Remove(this);
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    public class AsyncOperation : YieldInstruction
    {
        public virtual bool isDone { get; internal set; } = true;
        /// <summary>
        /// Progress is only ever 0 or 1 here, unlike Unity, where it rises through values in
        /// between while the operation runs.
        /// </summary>
        public virtual float progress { get { return isDone ? 1f : 0f; } }
    }
}
