/*
 * Implements a Java Bluetooth state callback for the C1 device. Each of its three methods is
 * called from Java when Bluetooth is turning on, turning off or already on, and each only writes
 * an error-level log line.
 */
using UnityEngine;

namespace Nolovr.mgc1
{
    /// <summary>
    /// C1连接状态回调
    /// </summary>
    public class C1ConnectStatusCallback : AndroidJavaProxy
    {
        public C1ConnectStatusCallback() : base("com.nolovr.androidsdkclient.callback.C1ConnectStatusCallback") { }

        /// <summary>
        /// 蓝牙正在打开
        /// </summary>
        public void onBleStateTurnOn()
        {
            Debug.LogError("NoloC1  蓝⽛正在打开");
        }

        /// <summary>
        /// 蓝牙正在关闭
        /// </summary>
        public void onBleStateTurnOff()
        {
            Debug.LogError("NoloC1  蓝⽛正在关闭");
        }

        /// <summary>
        /// 蓝牙已开启
        /// </summary>
        public void onBleStateOn()
        {
            Debug.LogError("NoloC1  蓝⽛已打开");
        }
    }
}
