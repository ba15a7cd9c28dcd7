/*
 * Extension methods that run AndroidJavaObject instance or static calls inside work handed to
 * WorkHandler.Post rather than directly on the calling thread. The generic overloads read the Java
 * method's return value as T and pass it to callback. The callback runs inside the posted work, on
 * whatever thread executes it.
 */
using IxvoRa.Class;
using System;
using UnityEngine;

namespace IxvoRa.Extend
{
    public static class AndroidAsyncCallHelper
    {
        public static void CallOnBackend(this AndroidJavaObject thiz, string method, params object[] args)
        {
            WorkHandler.Post(() => { thiz.Call(method, args); });
        }

        public static void CallOnBackend<T>(this AndroidJavaObject thiz, Action<T> callback, string method, params object[] args)
        {
            WorkHandler.Post(() =>
            {
                T ret = thiz.Call<T>(method, args);
                // callback may be null. The call is still made and its result discarded.
                callback?.Invoke(ret);
            });
        }

        public static void CallStaticOnBackend(this AndroidJavaObject thiz, string method, params object[] args)
        {
            WorkHandler.Post(() => { thiz.CallStatic(method, args); });
        }

        public static void CallStaticOnBackend<T>(this AndroidJavaObject thiz, Action<T> callback, string method, params object[] args)
        {
            WorkHandler.Post(() =>
            {
                T ret = thiz.CallStatic<T>(method, args);
                callback?.Invoke(ret);
            });
        }

    }
}
