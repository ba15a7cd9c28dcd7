// Stand-in for the Unity engine: the player loop that plays Unity's part. Each Frame() runs Start,
// Update, coroutines, Invoke, LateUpdate, end-of-frame coroutines and pending destroys, then
// advances Time by a fixed step, so runs are repeatable. As in Unity, the main thread holds a
// SynchronizationContext: continuations of the scripts' async code posted to it run in the frame after
// Update, and an exception there is logged and the program goes on.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class EngineLoop
    {
        public const float FrameTime = 1f / 30f;
        private static readonly List<Behaviour> behaviours = new List<Behaviour>();
        private static readonly List<(MonoBehaviour owner, string method, float at, float repeat)> invokes = new List<(MonoBehaviour, string, float, float)>();
        private static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static event Action BeforeFrame;

        private static readonly MainThreadContext Main = new MainThreadContext();

        private sealed class MainThreadContext : SynchronizationContext
        {
            private readonly System.Collections.Concurrent.ConcurrentQueue<(SendOrPostCallback, object)> posted = new();
            public override void Post(SendOrPostCallback d, object state) => posted.Enqueue((d, state));
            public override void Send(SendOrPostCallback d, object state)
            {
                if (Current == this) { d(state); return; }
                using var done = new ManualResetEventSlim();
                Post(s => { try { d(s); } finally { done.Set(); } }, state);
                done.Wait();
            }
            public void Run()
            {
                for (int n = posted.Count; n > 0 && posted.TryDequeue(out var p); n--)
                    try { p.Item1(p.Item2); } catch (Exception e) { Debug.LogException(e); }
            }
        }

        // Runs the action on the player's main thread, in the next frame (as answers from worker threads come).
        internal static void Post(Action action) => Main.Post(_ => action(), null);

        // The process's main thread (where the player runs the scripts) holds the context.
        private static void Own() { if (Environment.CurrentManagedThreadId == 1 && SynchronizationContext.Current == null) SynchronizationContext.SetSynchronizationContext(Main); }

        internal static void Register(Behaviour b) { Own(); if (!behaviours.Contains(b)) behaviours.Add(b); }
        internal static void Unregister(Object o)
        {
            if (o is Behaviour b) behaviours.Remove(b);
            if (o is MonoBehaviour m) invokes.RemoveAll(i => i.owner == (object)m);
        }

        private static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; t != null && m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .Where(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethodDefinition)
                     .OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            return methods[(type, name)] = m;
        }

        internal static object Call(Object target, string name, object arg)
        {
            MethodInfo m = Find(target.GetType(), name);
            if (m == null) return null;
            try
            {
                return m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        // Sends an engine message; a Start or other message returning IEnumerator runs as a coroutine.
        internal static void Message(Behaviour b, string name, object arg = null)
        {
            if (!(b is MonoBehaviour mb)) return;
            object r = Call(b, name, arg);
            if (r is System.Collections.IEnumerator e && !b.destroyed && b.gameObject.activeInHierarchy) mb.StartCoroutine(e);
        }

        internal static void SendMessage(GameObject go, string name, object value)
        {
            // A message that no component answers is skipped silently in this stub, whereas
            // Unity's SendMessage with its default options logs an error.
            foreach (MonoBehaviour m in go.GetComponents<MonoBehaviour>()) Call(m, name, value);
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat) =>
            invokes.Add((owner, method, Time.time + time, repeat));
        internal static void CancelInvoke(MonoBehaviour owner, string method) =>
            invokes.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));
        internal static bool IsInvoking(MonoBehaviour owner, string method) =>
            invokes.Any(i => i.owner == (object)owner && (method == null || i.method == method));
        internal static void QueueDestroy(Object obj, float delay) => destroys.Add((obj, Time.time + delay));

        private static bool Running(Behaviour b) => !b.destroyed && b.enabled && b.enabledCalled && b.gameObject.activeInHierarchy;

        // Runs one frame of the player loop.
        public static void Frame()
        {
            Own();
            BeforeFrame?.Invoke();
            foreach (Behaviour b in behaviours.ToArray())
                if (!b.started && Running(b)) { b.started = true; Message(b, "Start"); }
            foreach (Behaviour b in behaviours.ToArray())
                if (b.started && Running(b)) Message(b, "Update");
            Main.Run();
            ResumeCoroutines(false);
            foreach (var i in invokes.ToArray())
            {
                if (i.at > Time.time || !invokes.Remove(i)) continue;
                if (i.repeat >= 0) invokes.Add((i.owner, i.method, i.at + Math.Max(i.repeat, FrameTime), i.repeat));
                if (!i.owner.destroyed && i.owner.isActiveAndEnabled) Call(i.owner, i.method, null);
            }
            foreach (Behaviour b in behaviours.ToArray())
                if (b.started && Running(b)) Message(b, "LateUpdate");
            ResumeCoroutines(true);
            foreach (var d in destroys.ToArray())
                if (d.at <= Time.time) { destroys.Remove(d); Object.DestroyImmediate(d.obj); }
            Time.Advance(FrameTime);
        }

        private static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (MonoBehaviour m in behaviours.OfType<MonoBehaviour>().ToArray())
                foreach (Coroutine c in m.routines.ToArray())
                    if (!c.Done && c.AtEndOfFrame == endOfFrame && c.Ready()) c.Step();
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++) Frame();
        }

        // Runs frames until the condition holds or maxFrames have run; tells whether it holds.
        public static bool RunUntil(Func<bool> condition, int maxFrames = 3000)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (condition()) return true;
                Frame();
            }
            return condition();
        }

        // Sends OnApplicationQuit to every live MonoBehaviour.
        public static void Quit()
        {
            foreach (Behaviour b in behaviours.ToArray()) if (!b.destroyed) Message(b, "OnApplicationQuit");
        }
    }

    public static class Time
    {
        /// <summary>
        /// Time.time gains the fixed FrameTime every frame whatever timeScale is, unlike Unity,
        /// where it gains the scaled delta: with timeScale 0.5 it still rises 1/30 s per frame here
        /// while deltaTime is 1/60 s.
        /// </summary>
        public static float time { get; private set; }
        public static float deltaTime => EngineLoop.FrameTime * timeScale;
        public static float unscaledTime => time;
        public static float unscaledDeltaTime => EngineLoop.FrameTime;
        /// <summary>
        /// realtimeSinceStartup is the stepped frame time here, not wall-clock time as in Unity, so
        /// it stands still within a frame.
        /// </summary>
        public static float realtimeSinceStartup => time;
        /// <summary>
        /// This never restarts when a scene loads, unlike Unity's timeSinceLevelLoad, and here it
        /// always equals time.
        /// </summary>
        public static float timeSinceLevelLoad => time;
        /// <summary>
        /// fixedDeltaTime is only stored, because Frame calls no FixedUpdate, unlike Unity's player
        /// loop.
        /// </summary>
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }
        internal static void Advance(float step) { time += step; frameCount++; }
    }
}
