/*
 * Passes an Android listener callback to C#: when the Java side calls onResult, the code and
 * message go to the delegate, if one was given.
 */
using System;
using UnityEngine;

public class SunPlanInitCallbackListenerProxy : AndroidJavaProxy
{
    private Action<int, string> onSunPlanInitCallback;

    public SunPlanInitCallbackListenerProxy(Action<int, string> onSunPlanInitCallback) : base("com.mgpvr.migusunplan.SunPlanInitListener")
    {
        this.onSunPlanInitCallback = onSunPlanInitCallback;
    }

    public void onResult(int resultCode, string message)
    {
        onSunPlanInitCallback?.Invoke(resultCode, message);
    }
}
