/*
 * Wraps static methods of a Java utility class to read the battery level, media volume, WiFi
 * signal and Bluetooth state, and to change the volume. It also registers Java broadcast receivers
 * for volume and login changes. Init must run before any other method, because it caches the Java
 * utility class and the activity context that the queries pass. Volume moves between C# and Java
 * as a fraction of the device's maximum level: reads divide by that maximum and writes multiply by
 * it. Volume changes pushed from Java are converted to that fraction and posted through the
 * notification center, and Release unregisters both receivers that Init registered.
 */
using IxvoRa.Class;
using LorroLin;
using UnityEngine;

public class AndroidDeviceInfosManager : Singleton<AndroidDeviceInfosManager>
{
    /// <summary>
    /// Created on the first Init only and kept after that, so running Init again hands the same
    /// listener object to the Java side.
    /// </summary>
    private VolumeBroadcastReceiverCallbackListenerProxy volumeBroadcastReceiverCallbackListenerProxy = null;
    /// <summary>
    /// Both fields are null until Init fills them from the container, so every query method depends
    /// on Init having run first.
    /// </summary>
    private AndroidJavaClass commonUtilsClass = null;
    private AndroidJavaObject context = null;

    public void Init()
    {
        if (volumeBroadcastReceiverCallbackListenerProxy == null)
        {
            volumeBroadcastReceiverCallbackListenerProxy = new VolumeBroadcastReceiverCallbackListenerProxy(OnGetVolumeCallback);
        }
        commonUtilsClass = Singleton<JavaObjectContainer>.Instance.CommonUtils;
        context = Singleton<JavaObjectContainer>.Instance.CurrentActivity;
        // Registration passes the context assigned just above, so these calls must stay after the
        // two assignments.
        RegistVolumeReceiver();
        RegistLoginCallBackReceiver();
    }

    public void Release()
    {
        UnRegistVolumeReceiver();
        UnRegistLoginCallBackReceiver();
    }

    /// <summary>
    /// 获取电池电量
    /// </summary>
    public int GetBatteryLevel()
    {
        var _unityActivityClass = Singleton<JavaObjectContainer>.Instance.CurrentActivity;
        // Passes the activity read fresh from the container instead of the cached context.
        return commonUtilsClass.CallStatic<int>("GetBatteryLevel", _unityActivityClass);
    }

    private void OnGetBatteryInfoCallback(string actionName, int level, int status)
    {
    }

    /// <summary>
    /// 获取音量
    /// </summary>
    public float GetSystemVolume()
    {
        // The result is a fraction of the maximum: level 7 with a maximum of 15 returns about
        // 0.47. A maximum of 0 makes this a float division by zero, which gives infinity or NaN
        // rather than an exception.
        var curAudioLevel = commonUtilsClass.CallStatic<int>("GetAudioLevel", context);
        var maxAudioLevel = commonUtilsClass.CallStatic<int>("GetMaxAudioLevel", context);
        MGPLogger.LogInfo("GetSystemVolume=================" + ((float)curAudioLevel) / (float)maxAudioLevel);
        return ((float)curAudioLevel) / maxAudioLevel;
    }

    /// <summary>
    /// 设置音量
    /// </summary>
    /// <param name="value"></param>
    public void SetSystemVolume(float value)
    {
        var maxAudioLevel = commonUtilsClass.CallStatic<int>("GetMaxAudioLevel", context);
        var curAudioLevel = commonUtilsClass.CallStatic<int>("GetAudioLevel", context);
        // The fraction is scaled back to a whole level and truncated, so 0.5 with a maximum of 15
        // gives level 7.
        int volume = (int)(maxAudioLevel * value);
        if (curAudioLevel != value)
        {
            MGPLogger.LogError("SetSystemVolume:" + volume);
            commonUtilsClass.CallStatic("SetVolume", volume, context);
        }
    }

    //增加音量
    public void SetVolumeUp(bool isShowUI = false)
    {
        var maxAudioLevel = commonUtilsClass.CallStatic<int>("GetMaxAudioLevel", context);
        // Steps up one level and clamps to the range 0 to maximum, so at a maximum of 15 the level
        // stays at 15.
        var curAudioLevel = Mathf.Clamp(commonUtilsClass.CallStatic<int>("GetAudioLevel", context) + 1, 0, maxAudioLevel);
        // SetVolumeShowUI is the Java method chosen when isShowUI is true; otherwise SetVolume
        // receives the same level.
        if (isShowUI)
        {
            commonUtilsClass.CallStatic("SetVolumeShowUI", curAudioLevel, context);
        }
        else
        {
            commonUtilsClass.CallStatic("SetVolume", curAudioLevel, context);
        }
    }

    //降低音量
    public void SetVolumeDown(bool isShowUI = false)
    {
        var maxAudioLevel = commonUtilsClass.CallStatic<int>("GetMaxAudioLevel", context);
        // Steps down one level and clamps at 0, so repeated presses at 0 keep sending 0.
        var curAudioLevel = Mathf.Clamp(commonUtilsClass.CallStatic<int>("GetAudioLevel", context) - 1, 0, maxAudioLevel);
        if (isShowUI)
        {
            commonUtilsClass.CallStatic("SetVolumeShowUI", curAudioLevel, context);
        }
        else
        {
            commonUtilsClass.CallStatic("SetVolume", curAudioLevel, context);
        }
    }

    /// <summary>
    /// 获取音量返回
    /// </summary>
    /// <param name="value">0~maxAudioLevel</param>
    private void OnGetVolumeCallback(int value)
    {
        // The maximum is queried again on every callback: a value of 5 with a maximum of 15 posts
        // a VoiceCallbackMessage of about 0.33.
        var maxAudioLevel = commonUtilsClass.CallStatic<int>("GetMaxAudioLevel", context);
        MGPLogger.LogInfo("=================" + value);
        SingletonSuperMono<NotificationCenter>.Instance.PostNotification(new VoiceCallbackMessage(((float)value) / (float)maxAudioLevel));
    }

    /// <summary>
    /// 获取 WiFi 强度
    /// </summary>
    public int GetWifiRssi()
    {
        return commonUtilsClass.CallStatic<int>("GetWifiRssi", context);
    }

    /// <summary>
    /// 获取 WiFi 状态
    /// </summary>
    public bool GetWifiState()
    {
        // Reads Unity's reachability instead of calling Java, so this returns true on carrier data
        // as well as on a local network.
        return Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork
            || Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork;
    }

    private void OnWifiRssiChangeCallback(int value)
    {
    }

    /// <summary>
    /// 获取蓝牙状态
    /// </summary>
    /// <returns>0：关闭，1：打开</returns>
    public bool GetBluetoothState()
    {
        var _unityActivityClass = Singleton<JavaObjectContainer>.Instance.CurrentActivity;
        // Unlike the other queries, this calls GetBluetoothState with no context argument.
        return commonUtilsClass.CallStatic<bool>("GetBluetoothState");
    }

    private void OnBluetoothChangeCallback(bool isOn)
    {
    }

    #region 辅助方法

    //注册音量广播回调
    private void RegistVolumeReceiver()
    {
        var broadcastRegisterManager = Singleton<JavaObjectContainer>.Instance.BroadcastRegisterManager;
        // Registers the Java receiver first, then installs the proxy that routes volume changes to
        // OnGetVolumeCallback.
        broadcastRegisterManager.CallStatic("RegistVolumeReceiver", context);
        broadcastRegisterManager.CallStatic("SetVolumeBroadcastListener", volumeBroadcastReceiverCallbackListenerProxy);
    }

    //取消音量广播回调
    private void UnRegistVolumeReceiver()
    {
        var broadcastRegisterManager = Singleton<JavaObjectContainer>.Instance.BroadcastRegisterManager;
        // Both calls are skipped when the container has no broadcast manager.
        if (null != broadcastRegisterManager)
        {
            broadcastRegisterManager.CallStatic("UnRegistVolumeReceiver", context);
        }
        if (null != broadcastRegisterManager)
        {
            broadcastRegisterManager.CallStatic("SetVolumeBroadcastListener", null);
        }
    }

    //注册登录状态广播回调
    private void RegistLoginCallBackReceiver()
    {
        var broadcastRegisterManager = Singleton<JavaObjectContainer>.Instance.BroadcastRegisterManager;

        // Unlike the volume receiver, no listener proxy is installed here; the receiver is only
        // registered with the context.
        broadcastRegisterManager.CallStatic("RegistLoginCallBackReceiver", context);
    }

    //取消登录状态广播回调
    private void UnRegistLoginCallBackReceiver()
    {
        var broadcastRegisterManager = Singleton<JavaObjectContainer>.Instance.BroadcastRegisterManager;

        broadcastRegisterManager.CallStatic("UnRegistLoginCallBackReceiver", context);
    }

    //暂未使用
    //注册电池电量广播回调
    private void RegistBatteryReceiver()
    {
    }

    //暂未使用
    //取消电池电量广播回调
    private void UnRegistBatteryReceiver()
    {
        var broadcastRegisterManager = Singleton<JavaObjectContainer>.Instance.BroadcastRegisterManager;
        broadcastRegisterManager.CallStatic("UnRegistBatteryReceiver", context);
    }

    /// <summary>
    /// 暂未使用
    /// </summary>
    private void RegistWifiRssiReceiver()
    {
    }

    private void UnRegistWifiRssiReceiver()
    {
        var broadcastRegisterManager = Singleton<JavaObjectContainer>.Instance.BroadcastRegisterManager;
        broadcastRegisterManager.CallStatic("UnRegistWifiReceiver", context);
    }

    /// <summary>
    /// 暂未使用
    /// </summary>
    private void RegistBluetoothReceiver()
    {
    }

    private void UnRegistBluetoothReceiver()
    {
        var broadcastRegisterManager = Singleton<JavaObjectContainer>.Instance.BroadcastRegisterManager;
        broadcastRegisterManager.CallStatic("UnRegistBluetoothReceiver", context);
    }
    #endregion
}
