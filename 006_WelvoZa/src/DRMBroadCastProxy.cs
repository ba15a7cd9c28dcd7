/*
 * Bridges a Java listener interface to C#, passing each integer code the Java side reports to
 * DrmErrorCodeAction when one is set.
 */
using System;
using UnityEngine;

public class DRMBroadCastProxy : AndroidJavaProxy
{
    public Action<int> DrmErrorCodeAction { get; set; }
    public DRMBroadCastProxy() : base("com.zalrero.lormeroDrmBroadcastReceiver.DRMBroadCastListener")
    {
    }

    public void GetDRMBroadCastInfo(int code)
    {
        DrmErrorCodeAction?.Invoke(code);
    }
}
