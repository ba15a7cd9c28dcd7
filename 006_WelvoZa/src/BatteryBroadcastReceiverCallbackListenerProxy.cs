/*
 * Relays battery broadcasts from Java to C#: Java calls OnGetBatteryInfo with the broadcast action
 * name, level and status, and the proxy hands them to the constructor's delegate when one was
 * given.
 */
using System;
using UnityEngine;


//Java回调C#电池信息回调
public class BatteryBroadcastReceiverCallbackListenerProxy : AndroidJavaProxy
{
    private Action<string, int, int> callback;

    public BatteryBroadcastReceiverCallbackListenerProxy(Action<string, int, int> callback) : base("com.zalrero.migureceiver.BatteryBroadcastReceiverCallbackListener")
    {
        this.callback = callback;
    }

    public void OnGetBatteryInfo(string actionName, int level, int status)
    {
        if(callback != null)
        {
            callback(actionName, level, status);
        }
    }
}
