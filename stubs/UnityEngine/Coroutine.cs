// Stand-in for the Unity engine: coroutines and the yield instructions they wait on.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    public sealed class WaitForSecondsRealtime : CustomYieldInstruction
    {
        // As Unity's: the wait starts when first asked and starts anew after it ends, so one instance can be yielded again.
        private float until = -1;
        public WaitForSecondsRealtime(float time) { waitTime = time; }
        public float waitTime { get; set; }
        public override bool keepWaiting
        {
            get
            {
                if (until < 0) until = Time.realtimeSinceStartup + waitTime;
                bool wait = Time.realtimeSinceStartup < until;
                if (!wait) until = -1;
                return wait;
            }
        }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => !predicate();
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        private readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => predicate();
    }

    public class AsyncOperation : YieldInstruction
    {
        private bool done;
        private Action<AsyncOperation> completedHandlers;
        public virtual bool isDone => done;
        /// <summary>
        /// The base operation reports 0 until Complete and 1 after, with no values between; Unity's
        /// rises as the work goes on.
        /// </summary>
        public virtual float progress => done ? 1f : 0f;
        public bool allowSceneActivation { get; set; } = true;
        public int priority { get; set; }
        public event Action<AsyncOperation> completed
        {
            add { if (isDone) value(this); else completedHandlers += value; }
            remove { completedHandlers -= value; }
        }
        internal void Complete()
        {
            if (done) return;
            done = true;
            completedHandlers?.Invoke(this);
        }
    }

    // A running coroutine: a stack of enumerators, resumed by the player loop.
    public sealed class Coroutine : YieldInstruction
    {
        private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        private object waitingOn;
        private float waitUntil;
        internal readonly MonoBehaviour Owner;
        internal readonly IEnumerator Root;
        internal string MethodName;
        internal bool Done { get; private set; }
        internal bool AtEndOfFrame => waitingOn is WaitForEndOfFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Owner = owner;
            Root = routine;
            stack.Push(routine);
        }

        internal void Stop()
        {
            Done = true;
            Owner.routines.Remove(this);
        }

        internal bool Ready()
        {
            switch (waitingOn)
            {
                case null: return true;
                case WaitForSeconds _: return Time.time >= waitUntil;
                case Coroutine c: return c.Done;
                case AsyncOperation op: return op.isDone;
                case WaitForEndOfFrame _: return true;
                // A WaitForFixedUpdate, or any other object not matched above, is ready at once,
                // so it waits only as a null yield does; Unity resumes it after the next
                // fixed-rate physics step.
                default: return true;
            }
        }

        // Runs the coroutine until its next yield that waits.
        internal void Step()
        {
            waitingOn = null;
            while (!Done && stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Stop();
                    return;
                }
                if (Done) return;
                if (!more) { stack.Pop(); continue; }
                object y = top.Current;
                switch (y)
                {
                    case null: waitingOn = null; return;
                    case WaitForSeconds w: waitingOn = w; waitUntil = Time.time + w.seconds; return;
                    case IEnumerator nested: stack.Push(nested); continue;
                    case Coroutine c: if (c.Done) continue; waitingOn = c; return;
                    case AsyncOperation op: waitingOn = op; return;
                    default: waitingOn = y; return;
                }
            }
            if (!Done) Stop();
        }
    }
}
