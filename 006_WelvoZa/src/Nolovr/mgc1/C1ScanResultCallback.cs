/*
 * Receives the outcome of a Java-side Bluetooth scan for the C1 device. Both the failure method
 * and the result method only write a log line, and the result list is printed through its string
 * form.
 */
using UnityEngine;

namespace Nolovr.mgc1
{
    public class C1ScanResultCallback : AndroidJavaProxy
    {
        public C1ScanResultCallback() : base("com.nolovr.androidsdkclient.callback.C1ScanResultCallback") { }

        /// <summary>
        /// 扫描失败
        /// </summary>
        public void onScanFailed()
        {
            Debug.LogError("NoloC1  扫描失败");
        }

        /// <summary>
        /// 扫描的到的结果列表
        /// </summary>
        /// <param name="bleBeanList"></param>
        public void onScanResult(AndroidJavaObject bleBeanList)
        {
            Debug.LogError("NoloC1  扫描成功：bleBeanList: " + bleBeanList);
        }
    }
}
