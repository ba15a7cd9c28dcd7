/*
 * Moves work off the main thread through the thread pool and brings callbacks back to it. Each
 * QueueOnMainThread overload wraps an action and up to eight arguments in a pooled
 * DelayedQueueItem stamped with a due time in milliseconds. It inserts the item into a locked list
 * that Update on the single Loom component drains and runs once the time is due. Initialize must
 * first run on the main thread in play mode, since it creates the host GameObject and records that
 * thread for IsMainThread. RunAsync limits concurrent pool work with a shared counter.
 */
using System;
using UnityEngine;
using System.Threading;
using System.Collections.Generic;
using IxvoRa.Method;

namespace IxvoRa.Class
{
    public class Loom : MonoBehaviour
    {
        /// <summary>
        /// Upper bound on RunAsync work items in flight. Callers wait while the counter is at this
        /// value.
        /// </summary>
        public static int MaxThreads = 8;
        /// <summary>
        /// Changed only through Interlocked, from calling threads and pool threads.
        /// </summary>
        private static int numThreads;

        /// <summary>
        /// Pending items, newest at index 0. Queueing threads and Update lock on this list itself.
        /// </summary>
        private readonly List<DelayedQueueItem> _delayed = new List<DelayedQueueItem>();

        /// <summary>
        /// Reused each frame. Its length of 512 caps how many due items run in one Update, and the
        /// rest wait for later frames.
        /// </summary>
        private readonly Action[] _toRun = new Action[512];

        private static bool _quitting = false;

        private void OnApplicationQuit()
        {
            _quitting = true;
        }

        private static Loom _current;
        /// <summary>
        /// Each read runs Initialize first. Outside play mode, before any instance exists, this
        /// stays null.
        /// </summary>
        public static Loom Current
        {
            get
            {
                Initialize();
                return _current;
            }
        }

        void Awake()
        {

        }

        private int _count;
        /// <summary>
        /// Guarded by _initialized. OnDestroy clears that flag for the registered instance, so a
        /// later call builds a fresh Loom.
        /// </summary>
        public static void Initialize()
        {
            if (!_initialized)
            {
                if (!Application.isPlaying)
                    return;

                _initialized = true;
                var g = new GameObject("Loom");
                _current = g.AddComponent<Loom>();
                // Whichever thread first initializes is the one IsMainThread treats as main.
                _threadId = Thread.CurrentThread.ManagedThreadId;
            }

        }

        static bool _initialized = false;
        static int _threadId = -1;
        public static bool IsMainThread()
        {
            // Before Initialize has run this is false on every thread, because _threadId starts at
            // -1.
            return _threadId == Thread.CurrentThread.ManagedThreadId;
        }

        void OnDestroy()
        {
            _delayed.Clear();
            // Only the registered instance clears the flag, so destroying a duplicate Loom doesn't
            // force a rebuild.
            if (_current == this)
            {
                _initialized = false;
            }
        }

        private static void AddDelayed(DelayedQueueItem item)
        {
            // Going through Current creates the Loom first if needed.
            var delayedItems = Current._delayed;
            lock (delayedItems)
            {
                // New items go to the front while Update scans from the back, so due items run in
                // the order they were queued.
                delayedItems.Insert(0, item);
            }
        }

        public static void QueueOnMainThread(Action action, long delayed = 0)
        {
            // The due time is now plus the delay: queued at stamp 1000 with delayed 500, the item
            // runs on the first Update whose stamp is at least 1500. A delay of 0 runs on the next
            // Update.
            var item = DelayedQueueItem.Obtain(action, MethodUtils.GetTimeStampMiliseconds() + delayed);

            AddDelayed(item);
        }

        /// <summary>
        /// The generic overloads differ only in arity. Arguments are stored as objects in the item
        /// and cast back to their types when it runs.
        /// </summary>
        public static void QueueOnMainThread<T>(Action<T> action, T data, long delayed = 0)
        {
            var item = DelayedQueueItem.Obtain(action, data, MethodUtils.GetTimeStampMiliseconds() + delayed);

            AddDelayed(item);
        }

        public static void QueueOnMainThread<T1, T2>(Action<T1, T2> action, T1 data1, T2 data2, long delayed = 0)
        {
            var item = DelayedQueueItem.Obtain(action, data1, data2, MethodUtils.GetTimeStampMiliseconds() + delayed);

            AddDelayed(item);
        }

        public static void QueueOnMainThread<T1, T2, T3>(Action<T1, T2, T3> action, T1 data1, T2 data2, T3 data3, long delayed = 0)
        {
            var item = DelayedQueueItem.Obtain(action, data1, data2, data3, MethodUtils.GetTimeStampMiliseconds() + delayed);

            AddDelayed(item);
        }

        public static void QueueOnMainThread<T1, T2, T3, T4>(Action<T1, T2, T3, T4> action, T1 data1, T2 data2, T3 data3, T4 data4, long delayed = 0)
        {
            var item = DelayedQueueItem.Obtain(action, data1, data2, data3, data4, MethodUtils.GetTimeStampMiliseconds() + delayed);

            AddDelayed(item);
        }

        public static void QueueOnMainThread<T1, T2, T3, T4, T5>(Action<T1, T2, T3, T4, T5> action, T1 data1, T2 data2, T3 data3, T4 data4, T5 data5, long delayed = 0)
        {
            var item = DelayedQueueItem.Obtain(action, data1, data2, data3, data4, data5, MethodUtils.GetTimeStampMiliseconds() + delayed);

            AddDelayed(item);
        }

        public static void QueueOnMainThread<T1, T2, T3, T4, T5, T6>(Action<T1, T2, T3, T4, T5, T6> action, T1 data1, T2 data2, T3 data3, T4 data4, T5 data5, T6 data6, long delayed = 0)
        {
            var item = DelayedQueueItem.Obtain(action, data1, data2, data3, data4, data5, data6, MethodUtils.GetTimeStampMiliseconds() + delayed);

            AddDelayed(item);
        }
        public static void QueueOnMainThread<T1, T2, T3, T4, T5, T6, T7>(Action<T1, T2, T3, T4, T5, T6, T7> action, T1 data1, T2 data2, T3 data3, T4 data4, T5 data5, T6 data6, T7 data7, long delayed = 0)
        {
            var item = DelayedQueueItem.Obtain(action, data1, data2, data3, data4, data5, data6, data7, MethodUtils.GetTimeStampMiliseconds() + delayed);

            AddDelayed(item);
        }

        public static void QueueOnMainThread<T1, T2, T3, T4, T5, T6, T7, T8>(Action<T1, T2, T3, T4, T5, T6, T7, T8> action, T1 data1, T2 data2, T3 data3, T4 data4, T5 data5, T6 data6, T7 data7, T8 data8, long delayed = 0)
        {
            var item = DelayedQueueItem.Obtain(action, data1, data2, data3, data4, data5, data6, data7, data8, MethodUtils.GetTimeStampMiliseconds() + delayed);

            AddDelayed(item);
        }

        /// <summary>
        /// The wait polls every 100 ms on the calling thread, so a main-thread caller stalls the
        /// frame while MaxThreads items are in flight.
        /// </summary>
        public static Thread RunAsync(Action a)
        {
            Initialize();
            while (numThreads >= MaxThreads)
            {
                Thread.Sleep(100);
            }
            Interlocked.Increment(ref numThreads);
            ThreadPool.QueueUserWorkItem(RunAction, a);
            // Always returns null, since the work runs on a pool thread rather than on a Thread
            // created here.
            return null;
        }

        private static void RunAction(object action)
        {
            // Exceptions from the work are swallowed here.
            try
            {
                ((Action)action)();
            }
            catch
            {
            }
            finally
            {
                // Releases the slot whether the work returned or threw, so waiting RunAsync
                // callers can go on.
                Interlocked.Decrement(ref numThreads);
            }

        }


        void Start()
        {
        }


        void Update()
        {
            // Any Loom other than the registered one destroys its own GameObject while playing.
            if (Current != this)
            {
                if (Application.isPlaying)
                    DestroyImmediate(this.gameObject);
                return;
            }
            if (!Application.isPlaying)
            { // We dont want to run anything in the editor. Cleanup
                _delayed.Clear();
                return;
            }

            int count = 0;
            lock (_delayed)
            {
                // Read once inside the lock, so an item that falls due during this scan waits for
                // the next frame.
                long now = MethodUtils.GetTimeStampMiliseconds();
                // Loop through all items in Queue
                for (int i = _delayed.Count - 1; i >= 0 && count < _toRun.Length; i--)
                {
                    // Is scheduled execute time smaller/equal to now?
                    if (_delayed[i].time > now) { continue; }
                    // If so, add to execution list...
                    _toRun[count++] = new Action(_delayed[i].Exceute);
                    // ...and remove from queue
                    _delayed.RemoveAt(i);
                }
            }
            //execute
            for (int i = 0; i < count; i++)
            {
                // Actions run after the lock is released, so queueing threads aren't held up by
                // callbacks. A throwing action is logged and the remaining ones still run.
                try
                {
                    _toRun[i]();
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex);

                }
            }
        }

        void OnLevelWasLoaded()
        {
            // A scene load drops every pending item, including those queued before the load.
            _delayed.Clear();
        }

        /// <summary>
        /// Pooled holder pairing a due time with an eight-argument wrapper. Each Obtain overload
        /// stores its arguments in parameters slots 0 to n-1. It wraps the typed action in a lambda
        /// that casts just those slots and ignores the rest.
        /// </summary>
        class DelayedQueueItem
        {
            public long time = 0;
            public Action<object, object, object, object, object, object, object, object> action;
            /// <summary>
            /// Always eight slots. Unused ones hold null in fresh items, and Recycle clears them.
            /// </summary>
            public object[] parameters = new object[8];
            /// <summary>
            /// Link to the next free item while pooled, null once handed out.
            /// </summary>
            private DelayedQueueItem _next = null;

            /// <summary>
            /// Pops the head of a singly linked free list. The null check is repeated inside the
            /// lock because another thread may have emptied the pool after the first check.
            /// </summary>
            public static DelayedQueueItem Obtain()
            {
                if (_pool == null)
                    return new DelayedQueueItem();

                lock (_lock)
                {
                    if (_pool == null)
                        return new DelayedQueueItem();

                    _poolSize--;
                    DelayedQueueItem b = _pool;
                    _pool = _pool._next;
                    b._next = null;
                    return b;
                }
            }

            public static DelayedQueueItem Obtain(Action action, long executeTime)
            {
                DelayedQueueItem item = Obtain();

                // A null action is allowed: the item still runs at its time and does nothing.
                item.action = (d1, d2, d3, d4, d5, d6, d7, d8) =>
                {
                    action?.Invoke();
                };
                item.time = executeTime;
                return item;
            }

            public static DelayedQueueItem Obtain<T>(Action<T> action, T data, long executeTime)
            {
                DelayedQueueItem item = Obtain();
                item.parameters.SetValue(data, 0);
                item.action = (d1, d2, d3, d4, d5, d6, d7, d8) =>
                {
                    // At run time d1 is parameters[0]. Storing as object and casting here
                    // round-trips the value.
                    action?.Invoke((T)d1);
                };
                item.time = executeTime;
                return item;
            }

            public static DelayedQueueItem Obtain<T1, T2>(Action<T1, T2> action, T1 data1, T2 data2, long executeTime)
            {
                DelayedQueueItem item = Obtain();
                item.parameters.SetValue(data1, 0);
                item.parameters.SetValue(data2, 1);
                item.action = (d1, d2, d3, d4, d5, d6, d7, d8) =>
                {
                    action?.Invoke((T1)d1, (T2)d2);
                };
                item.time = executeTime;
                return item;
            }

            public static DelayedQueueItem Obtain<T1, T2, T3>(Action<T1, T2, T3> action, T1 data1, T2 data2, T3 data3, long executeTime)
            {
                DelayedQueueItem item = Obtain();
                item.parameters.SetValue(data1, 0);
                item.parameters.SetValue(data2, 1);
                item.parameters.SetValue(data3, 2);
                item.action = (d1, d2, d3, d4, d5, d6, d7, d8) =>
                {
                    action?.Invoke((T1)d1, (T2)d2, (T3)d3);
                };
                item.time = executeTime;
                return item;
            }

            public static DelayedQueueItem Obtain<T1, T2, T3, T4>(Action<T1, T2, T3, T4> action, T1 data1, T2 data2, T3 data3, T4 data4, long executeTime)
            {
                DelayedQueueItem item = Obtain();
                item.parameters.SetValue(data1, 0);
                item.parameters.SetValue(data2, 1);
                item.parameters.SetValue(data3, 2);
                item.parameters.SetValue(data4, 3);
                item.action = (d1, d2, d3, d4, d5, d6, d7, d8) =>
                {
                    action?.Invoke((T1)d1, (T2)d2, (T3)d3, (T4)d4);
                };
                item.time = executeTime;
                return item;
            }

            public static DelayedQueueItem Obtain<T1, T2, T3, T4, T5>(Action<T1, T2, T3, T4, T5> action, T1 data1, T2 data2, T3 data3, T4 data4, T5 data5, long executeTime)
            {
                DelayedQueueItem item = Obtain();
                item.parameters.SetValue(data1, 0);
                item.parameters.SetValue(data2, 1);
                item.parameters.SetValue(data3, 2);
                item.parameters.SetValue(data4, 3);
                item.parameters.SetValue(data5, 4);
                item.action = (d1, d2, d3, d4, d5, d6, d7, d8) =>
                {
                    action?.Invoke((T1)d1, (T2)d2, (T3)d3, (T4)d4, (T5)d5);
                };
                item.time = executeTime;
                return item;
            }
            public static DelayedQueueItem Obtain<T1, T2, T3, T4, T5, T6>(Action<T1, T2, T3, T4, T5, T6> action, T1 data1, T2 data2, T3 data3, T4 data4, T5 data5, T6 data6, long executeTime)
            {
                DelayedQueueItem item = Obtain();
                item.parameters.SetValue(data1, 0);
                item.parameters.SetValue(data2, 1);
                item.parameters.SetValue(data3, 2);
                item.parameters.SetValue(data4, 3);
                item.parameters.SetValue(data5, 4);
                item.parameters.SetValue(data6, 5);
                item.action = (d1, d2, d3, d4, d5, d6, d7, d8) =>
                {
                    action?.Invoke((T1)d1, (T2)d2, (T3)d3, (T4)d4, (T5)d5, (T6)d6);
                };
                item.time = executeTime;
                return item;
            }
            public static DelayedQueueItem Obtain<T1, T2, T3, T4, T5, T6, T7>(Action<T1, T2, T3, T4, T5, T6, T7> action, T1 data1, T2 data2, T3 data3, T4 data4, T5 data5, T6 data6, T7 data7, long executeTime)
            {
                DelayedQueueItem item = Obtain();
                item.parameters.SetValue(data1, 0);
                item.parameters.SetValue(data2, 1);
                item.parameters.SetValue(data3, 2);
                item.parameters.SetValue(data4, 3);
                item.parameters.SetValue(data5, 4);
                item.parameters.SetValue(data6, 5);
                item.parameters.SetValue(data7, 6);
                item.action = (d1, d2, d3, d4, d5, d6, d7, d8) =>
                {
                    action?.Invoke((T1)d1, (T2)d2, (T3)d3, (T4)d4, (T5)d5, (T6)d6, (T7)d7);
                };
                item.time = executeTime;
                return item;
            }
            public static DelayedQueueItem Obtain<T1, T2, T3, T4, T5, T6, T7, T8>(Action<T1, T2, T3, T4, T5, T6, T7, T8> action, T1 data1, T2 data2, T3 data3, T4 data4, T5 data5, T6 data6, T7 data7, T8 data8, long executeTime)
            {
                DelayedQueueItem item = Obtain();
                item.parameters.SetValue(data1, 0);
                item.parameters.SetValue(data2, 1);
                item.parameters.SetValue(data3, 2);
                item.parameters.SetValue(data4, 3);
                item.parameters.SetValue(data5, 4);
                item.parameters.SetValue(data6, 5);
                item.parameters.SetValue(data7, 6);
                item.parameters.SetValue(data8, 7);
                item.action = (d1, d2, d3, d4, d5, d6, d7, d8) =>
                {
                    action?.Invoke((T1)d1, (T2)d2, (T3)d3, (T4)d4, (T5)d5, (T6)d6, (T7)d7, (T8)d8);
                };
                item.time = executeTime;
                return item;
            }

            private static object _lock = new object();
            private static int _poolSize = 0;
            private static DelayedQueueItem _pool = null;

            /// <summary>
            /// Caps the free list at 16 items. Items past that are not pooled and are left to the
            /// garbage collector.
            /// </summary>
            private const int MAX_POOL_SIZE = 16;

            public void Recycle()
            {
                if (_poolSize >= MAX_POOL_SIZE)
                {
                    return;
                }
                // Dropping the action and arguments keeps pooled items from holding callbacks and
                // data alive.
                action = null;
                time = 0;
                for (int i = 0; i < parameters.Length; i++)
                {
                    parameters.SetValue(null, i);
                }

                lock (_lock)
                {
                    _next = _pool;
                    _pool = this;
                    _poolSize++;
                }
            }

            /// <summary>
            /// Runs the action, then returns the item to the pool, so nothing may use the item
            /// after this call. If the action throws, Recycle is skipped and the item is not
            /// pooled.
            /// </summary>
            public void Exceute()
            {
                action?.Invoke(parameters[0], parameters[1], parameters[2], parameters[3], parameters[4], parameters[5], parameters[6], parameters[7]);
                Recycle();
            }
        }
    }
}
