/*
 * Relays Bluetooth state changes from Java: this proxy implements the Java listener interface
 * named in the base call, and OnBluetoothChange forwards its on/off flag to the stored delegate,
 * doing nothing when that delegate is null.
 */
using System;
using UnityEngine;

/// <summary>
/// Java callback C# connected bluetooth
/// </summary>
public class BluetoothBroadcastReceiverCallbackListenerProxy : AndroidJavaProxy
{
    private Action<bool> onBluetoothConnect;
    public BluetoothBroadcastReceiverCallbackListenerProxy(Action<bool> callback) : base("com.zalrero.migureceiver.BluetoothBroadcastReceiverCallbackListener")
    {
        onBluetoothConnect = callback;
    }
    public void OnBluetoothChange(bool isOn)
    {
        if (onBluetoothConnect != null)
        {
            onBluetoothConnect(isOn);
        }
    }
}
