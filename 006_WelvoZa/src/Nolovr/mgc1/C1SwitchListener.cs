/*
 * Receives the outcome of switching the C1 device to its private protocol. Success sets
 * NoloC1Manager.Instance.IsPrivateProtocol to true and logs the MAC address. Failure sets it to
 * false, shows a two-second toast asking the user to check the Bluetooth connection, and logs the
 * error code.
 */
using UnityEngine;

namespace Nolovr.mgc1
{
    /// <summary>
    /// 切换私有协议回调
    /// </summary>
    public class C1SwitchListener : AndroidJavaProxy
    {
        public C1SwitchListener() : base("com.nolovr.core.sdk.listener.SwitchListener") { }

        /// <summary>
        /// 切换蓝牙协议成功
        /// </summary>
        public void onSuccess(string mac)
        {
            NoloC1Manager.Instance.IsPrivateProtocol = true;
            Debug.LogError("NoloC1  切换私有协议成功 mac: " + mac);
            
        }

        /// <summary>
        /// 切换失败
        /// </summary>
        /// <param name="err_code"></param>
        /// <param name="arg"></param>
        public void onFail(int err_code, AndroidJavaObject arg)
        {
            NoloC1Manager.Instance.IsPrivateProtocol = false;
            Toast.Instance.ShowToast("连接失败，请检查蓝牙是否正确连接", 2f);
            Debug.LogError("NoloC1 切换私有协议失败 code：" + err_code);
        }
    }
}
