/*
 * Relays Wi-Fi signal strength changes from Java to OnRssiChange. Because this field is public,
 * callers can swap the handler after construction.
 */
using System;
using UnityEngine;
public class WifiRssiBroadcastReceiverCallbackListenerProxy : AndroidJavaProxy
{
    public Action<int> OnRssiChange;
    public WifiRssiBroadcastReceiverCallbackListenerProxy(Action<int> callback) : base("com.zalrero.migureceiver.WifiRssiBroadcastReceiverCallbackListener")
    {
        OnRssiChange = callback;
    }
    public void OnWifiRssiChange(int value)
    {
        if (OnRssiChange != null)
            OnRssiChange(value);
    }

}
