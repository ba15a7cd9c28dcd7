// Stand-in for the Unity engine: UnityAction delegates and UnityEvent with runtime listeners.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);
    public delegate void UnityAction<T0, T1, T2, T3>(T0 arg0, T1 arg1, T2 arg2, T3 arg3);

    public enum UnityEventCallState { Off = 0, EditorAndRuntime = 1, RuntimeOnly = 2 }

    // Listeners are kept in order; Invoke calls a snapshot, so listeners added or removed during a call
    // take effect from the next call on. RemoveListener removes every listener with the same method and target.
    [Serializable]
    public abstract class UnityEventBase
    {
        private readonly List<Delegate> calls = new List<Delegate>();
        private Delegate[] snapshot;

        protected void AddCall(Delegate d)
        {
            if (d == null) return;
            calls.Add(d);
            snapshot = null;
        }
        protected void RemoveCall(Delegate d)
        {
            if (d == null) return;
            if (calls.RemoveAll(c => c.Method == d.Method && ReferenceEquals(c.Target, d.Target)) > 0) snapshot = null;
        }
        protected Delegate[] Calls => snapshot ??= calls.ToArray();

        public void RemoveAllListeners() { calls.Clear(); snapshot = null; }
        /// <summary>
        /// This stub keeps no persistent (Inspector-set) listeners, so the count is always 0, the
        /// name always empty and the target always null; Unity reads these from the event's
        /// serialized persistent calls.
        /// </summary>
        public int GetPersistentEventCount() => 0;
        public string GetPersistentMethodName(int index) => "";
        public Object GetPersistentTarget(int index) => null;
        /// <summary>
        /// The body is empty, so the call state is neither stored nor used; in Unity it switches
        /// the persistent listener at that index on or off.
        /// </summary>
        public void SetPersistentListenerState(int index, UnityEventCallState state) { }
        internal int ListenerCount => calls.Count;

        // A copy for Instantiate: same event type, no runtime listeners (Unity copies only persistent ones).
        internal UnityEventBase FreshCopy() => (UnityEventBase)Activator.CreateInstance(GetType(), true);
        public override string ToString() => base.ToString() + " " + GetType().FullName;
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public UnityEvent() { }
        public void AddListener(UnityAction call) => AddCall(call);
        public void RemoveListener(UnityAction call) => RemoveCall(call);
        public void Invoke()
        {
            foreach (Delegate d in Calls) ((UnityAction)d)();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public UnityEvent() { }
        public void AddListener(UnityAction<T0> call) => AddCall(call);
        public void RemoveListener(UnityAction<T0> call) => RemoveCall(call);
        public void Invoke(T0 arg0)
        {
            foreach (Delegate d in Calls) ((UnityAction<T0>)d)(arg0);
        }
    }

    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventBase
    {
        public UnityEvent() { }
        public void AddListener(UnityAction<T0, T1> call) => AddCall(call);
        public void RemoveListener(UnityAction<T0, T1> call) => RemoveCall(call);
        public void Invoke(T0 arg0, T1 arg1)
        {
            foreach (Delegate d in Calls) ((UnityAction<T0, T1>)d)(arg0, arg1);
        }
    }

    [Serializable]
    public class UnityEvent<T0, T1, T2> : UnityEventBase
    {
        public UnityEvent() { }
        public void AddListener(UnityAction<T0, T1, T2> call) => AddCall(call);
        public void RemoveListener(UnityAction<T0, T1, T2> call) => RemoveCall(call);
        public void Invoke(T0 arg0, T1 arg1, T2 arg2)
        {
            foreach (Delegate d in Calls) ((UnityAction<T0, T1, T2>)d)(arg0, arg1, arg2);
        }
    }

    [Serializable]
    public class UnityEvent<T0, T1, T2, T3> : UnityEventBase
    {
        public UnityEvent() { }
        public void AddListener(UnityAction<T0, T1, T2, T3> call) => AddCall(call);
        public void RemoveListener(UnityAction<T0, T1, T2, T3> call) => RemoveCall(call);
        public void Invoke(T0 arg0, T1 arg1, T2 arg2, T3 arg3)
        {
            foreach (Delegate d in Calls) ((UnityAction<T0, T1, T2, T3>)d)(arg0, arg1, arg2, arg3);
        }
    }
}
