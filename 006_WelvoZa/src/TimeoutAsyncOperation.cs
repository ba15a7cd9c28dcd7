/*
 * Lets a coroutine wait on an AsyncOperation with a deadline. Unity keeps waiting while MoveNext
 * returns true, which stops when the operation finishes or timeoutMS milliseconds have passed
 * since construction. IsTimeout tells which of the two happened.
 */
using UnityEngine;
using System.Collections;
using System;


public class TimeoutAsyncOperation : IEnumerator
{
    public AsyncOperation AsyncOperation;

    public bool IsTimeout { get; private set; }

    private int beginTime;

    private int timeoutMS;

    private DateTime begin;

    public TimeoutAsyncOperation(AsyncOperation asyncOpr, int timeoutMS)
    {
        this.AsyncOperation = asyncOpr;
        this.timeoutMS = timeoutMS;
        this.begin = System.DateTime.Now;
    }


    public object Current { get { return null; } }

    public bool MoveNext()
    {
        return !IsDone();
    }
    public void Reset() { }
    public bool IsDone()
    {
        // Completion is tested first, so an operation done at the deadline is not reported as
        // timed out.
        if (AsyncOperation.isDone)
        {
            IsTimeout = false;
            return true;
        }
        else if ((System.DateTime.Now - begin).TotalMilliseconds >= timeoutMS)
        {
            IsTimeout = true;
            return true; ;
        }
        return false;
    }
}
