/*
 * Relays system volume changes from Java: OnGetVolume passes the new volume value to the delegate
 * given at construction, if there is one.
 */
using System;
using UnityEngine;


//Java回调C#系统音量改变监听接收广播回调
public class VolumeBroadcastReceiverCallbackListenerProxy : AndroidJavaProxy
{
    private Action<int> onVolumeChangeCallback;

    public VolumeBroadcastReceiverCallbackListenerProxy(Action<int> callback) : base("com.zalrero.migureceiver.VolumeBroadcastReceiverCallbackListener")
    {
        onVolumeChangeCallback = callback;
    }

    public void OnGetVolume(int value)
    {
        if (onVolumeChangeCallback != null)
        {
            onVolumeChangeCallback(value);
        }
    }
}
