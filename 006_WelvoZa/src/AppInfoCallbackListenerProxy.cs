/*
 * Bridges a Java app-information listener to C#: Java calls OnAppInfoCallback on this proxy, which
 * passes the data string and the Java icon map object unchanged to the delegate given at
 * construction.
 */
using System;
using UnityEngine;

/// <summary>
/// Java callback to C# application information callback
/// </summary>
public class AppInfoCallbackListenerProxy : AndroidJavaProxy
{
    private Action<string, AndroidJavaObject> onAppInfoCallback;
    public AppInfoCallbackListenerProxy(Action<string, AndroidJavaObject> onAppInfoCallback) : base("com.zalrero.miguutils.AppInfoCallbackListener")
    {
        this.onAppInfoCallback = onAppInfoCallback;
    }
    public void OnAppInfoCallback(string data, AndroidJavaObject iconMap)
    {
        if (onAppInfoCallback != null)
        {
            onAppInfoCallback(data, iconMap);
        }
    }
}
