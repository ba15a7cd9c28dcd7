/*
 * Relays app-uninstall broadcasts from Java: OnReceiveBroadcast passes the broadcast action name
 * and the app name to the delegate given at construction, and does nothing when it is null.
 */
using System;
using UnityEngine;


//Java回调C#监听卸载应用广播回调
public class UninstallBroadcastReceiverCallbackListenerProxy : AndroidJavaProxy
{
    private Action<string, string> callback;

    public UninstallBroadcastReceiverCallbackListenerProxy(Action<string, string> callback) : base("com.zalrero.migureceiver.UninstallBroadcastReceiverCallbackListener")
    {
        this.callback = callback;
    }

    public void OnReceiveBroadcast(string actionName, string appName)
    {
        if(callback != null)
        {
            callback(actionName, appName);
        }
    }
}
