/*
 * Enumerator wrapping a Unity AsyncOperation so a coroutine can yield on it with a time limit:
 * MoveNext keeps going while the operation is unfinished and the wall-clock time since
 * construction is under timeoutMS. Once it stops, IsTimeout tells whether the limit, rather than
 * completion, ended the wait.
 */
using System;
using System.Collections;
using IxvoRa;
using UnityEngine;

namespace ZalteRia
{


    public class TimeoutAsyncOperation : IEnumerator
    {
        public bool IsTimeout { get; private set; }

        public AsyncOperation AsyncOperation;

        private int beginTime;

        private int timeoutMS;

        private DateTime begin;

        public TimeoutAsyncOperation(AsyncOperation asyncOpr, int timeoutMS)
        {
            this.AsyncOperation = asyncOpr;

            this.timeoutMS = timeoutMS;

            // The clock starts at construction, not when the coroutine first yields on this
            // object.
            this.begin = DateTime.Now;
        }


        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return !IsDone();
        }

        public void Reset()
        {

        }

        public bool IsDone()
        {
            // Completion is checked first, so an operation that is done when the limit is reached
            // counts as not timed out.
            if (this.AsyncOperation.isDone)
            {
                IsTimeout = false;
                return true;
            }

            if ((DateTime.Now - begin).TotalMilliseconds >= timeoutMS)
            {
                IsTimeout = true;
                return true;
            }
            return false;
        }
    }
}
