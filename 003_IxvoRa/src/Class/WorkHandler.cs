/*
 * Runs posted actions one at a time, in posting order, on one dedicated thread attached to the
 * Android JNI environment. Post appends under a lock and signals an auto-reset event. The thread
 * takes the head of the list, runs it outside the lock, and sleeps on the event when the list is
 * empty. A null entry ends the loop, which Dispose uses to stop and join the thread.
 */
using IXTALORLogger = LorroLin.MGPLogger;
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using LorroLin;
namespace IxvoRa.Class
{
    public class WorkHandler : Singleton<WorkHandler>
    {
        private Thread _worker;
        private List<Action> _tasks = new List<Action>();
        private readonly object _locker = new object();
        private EventWaitHandle _wh = new AutoResetEvent(false);
        public WorkHandler()
        {
            IXTALORLogger.LogWarning("WorkHandler初始化了");
            _worker = new Thread(Work);
            _worker.Start();
        }
        static WorkHandler()
        {
            IXTALORLogger.LogWarning("WorkHandler第一次调用了");
        }
        internal static void Work()
        {
            // JNI calls need the thread attached to the Java VM; the matching detach runs only
            // after the loop breaks.
            AndroidJNI.AttachCurrentThread();
            while (true)
            {
                try
                {
                    Action action = null;
                    lock (Instance._locker)
                    {
                        if (Instance._tasks.Count > 0)
                        {
                            action = Instance._tasks[0];
                            Instance._tasks.RemoveAt(0);

                            // A null action is the stop signal from Dispose; any tasks queued
                            // behind it are never run.
                            if (action == null)
                            {
                                break;
                            }

                        }
                    }
                    if (action != null)
                    {
                        action();
                    }
                    else
                    {
                        // The event auto-resets, so a Set that arrived while a task was running
                        // makes this wait return at once, and the loop rechecks the list.
                        Instance._wh.WaitOne();
                    }
                }
                catch (Exception ex)
                {
                    // A throwing task is only logged; the loop goes on to the next one.
                    IXTALORLogger.LogWarning("Error occured when execute jni call! {0} \n {1}", ex?.Message, ex?.StackTrace);
                }
            }
            AndroidJNI.DetachCurrentThread();
        }
        /// <summary>
        /// 立刻插入任务
        /// </summary>
        /// <param name="task"></param>
        public static void Post(Action task)
        {
            // Once the thread has exited, for example after Dispose, posts are logged as errors
            // and dropped.
            if (!Instance._worker.IsAlive)
            {
                IXTALORLogger.LogError("AndroidJniCallHandler thread is not alive!");
                return;
            }
            lock (Instance._locker)
			{
				Instance._tasks.Add(task);
                IXTALORLogger.LogInfo("任务插入成功");
			}
            Instance._wh.Set();
        }
        /// <summary>
        /// 移除任务
        /// </summary>
        /// <param name="task"></param>
        internal static void Remove(Action task)
        {
            lock (Instance._locker)
            {
                // Affects only a task the worker has not yet taken; List.Remove drops the first
                // match and ignores absent ones.
                Instance._tasks.Remove(task);
            }
        }
        internal static void Dispose()
        {
            Post(null);
            // Blocks until every task ahead of the null entry has run.
            Instance._worker.Join();
            Instance._wh.Close();
        }

    }
	/// <summary>
	/// Only two distinct values exist; every other member aliases Immediate or Queued and compares
	/// equal to it.
	/// </summary>
	public enum PostMessageType
	{
		/// <summary>
		/// 立即插入任务
		/// </summary>
		Immediate,
		/// <summary>
		/// 插入队列中
		/// </summary>
		Queued,
		front = Immediate,
		PostImmediately = Immediate,
		Async = Queued,
		NextFrame = Queued,
		/// <summary>
		/// Native callbacks (may come off the main thread): queued for the Unity thread.
		/// </summary>
		Unity = Queued,
		Message = Queued,
		ToAll = Queued,
		Business = Immediate,
	}
}
