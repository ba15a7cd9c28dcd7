/*
 * Connects Unity to Android device settings and status. Init stores the Java utility class and the
 * current activity, creates one proxy each for battery, volume, Wi-Fi signal and Bluetooth
 * callbacks, and registers each proxy with the broadcast manager. Volume, Wi-Fi signal and
 * Bluetooth callbacks are re-sent as queued MessageCenter messages, and their handlers raise the
 * public events; battery callbacks raise OnGetBatteryInfo directly. Getters and setters call
 * static Java helpers with the stored context, so Init must run first. App updates go from
 * CheckAppUpdate through a server query to an optional confirmation dialog, and a finished APK
 * download is reported to StatisticBusiness before a silent install.
 */
using LitJson;
using System;
using UnityEngine;
using UnityEngine.Networking;
using IxvoRa.Class;
using cool.jalrenor.vrplayer.Jalrizo.Network.GetReqTest;
using DispatchMessageType = IxvoRa.Class.PostMessageType;

/// <summary>
/// 设备设置的具体实现
/// </summary>
public class SettingsBusiness : BusinessBase
{
    /// <summary>
    /// Each proxy wraps one private callback below and is handed to the broadcast manager as a
    /// listener; the null checks in Init create each proxy once and reuse it if Init runs again.
    /// </summary>
    private BatteryBroadcastReceiverCallbackListenerProxy batteryBroadcastReceiverCallbackListenerProxy;
    private VolumeBroadcastReceiverCallbackListenerProxy volumeBroadcastReceiverCallbackListenerProxy;
    private WifiRssiBroadcastReceiverCallbackListenerProxy wifiRssiBroadcastReceiverCallbackListenerProxy;
    private BluetoothBroadcastReceiverCallbackListenerProxy bluetoothBroadcastReceiverCallbackListenerProxy;

    /// <summary>
    /// Both are read from JavaObjectContainer in Init, and most Java helper calls below pass or use
    /// them, so those calls fail on a null reference if made before Init.
    /// </summary>
    private AndroidJavaClass commonUtilsClass;
    private AndroidJavaObject context;

    /// <summary>
    /// Looked up once in Init and used only in OnApkDownloadComplete to build and upload the
    /// APP_DOWNLOAD_FINISH statistic.
    /// </summary>
    private StatisticBusiness statisticBusiness;

    public System.Action<string, int, int> OnGetBatteryInfo { get; set; }
    public System.Action<float> OnVolumeChange { get; set; }
    public System.Action<int> OnWifiRssiChange { get; set; }
    public System.Action<bool> OnWifiChange { get; set; }
    public System.Action<bool> OnBluetoothChange { get; set; }
    /// <summary>
    /// First argument is whether a newer version exists; second echoes the needDownloadAndInstall
    /// flag passed to CheckAppUpdate.
    /// </summary>
    public System.Action<bool, bool> OnGetAppUpdateInfo { get; set; }
    public System.Action OnDownloadApk { get; set; }
    public System.Action OnInstallingApk { get; set; }
    public System.Action OnDownloadApkFail { get; set; }

    public override void Init()
    {
        base.Init();
        if (batteryBroadcastReceiverCallbackListenerProxy == null)
        {
            batteryBroadcastReceiverCallbackListenerProxy = new BatteryBroadcastReceiverCallbackListenerProxy(OnGetBatteryInfoCallback);
        }

        if (volumeBroadcastReceiverCallbackListenerProxy == null)
        {
            volumeBroadcastReceiverCallbackListenerProxy = new VolumeBroadcastReceiverCallbackListenerProxy(OnGetVolumeCallback);
        }

        if (wifiRssiBroadcastReceiverCallbackListenerProxy == null)
        {
            wifiRssiBroadcastReceiverCallbackListenerProxy = new WifiRssiBroadcastReceiverCallbackListenerProxy(OnWifiRssiChangeCallback);
        }

        if(bluetoothBroadcastReceiverCallbackListenerProxy== null)
        {
            bluetoothBroadcastReceiverCallbackListenerProxy =new BluetoothBroadcastReceiverCallbackListenerProxy(OnBluetoothChangeCallback);
        }

        if(statisticBusiness == null)
        {
            statisticBusiness = Singleton<BusinessManager>.Instance.GetBusiness<StatisticBusiness>(BusinessName.StatisticBusiness);
        }

        // Context and the utility class must be set before the Regist calls, which pass context to
        // Java; each proxy must also already exist, because it is handed over as the listener.
        commonUtilsClass = Singleton<JavaObjectContainer>.Instance.CommonUtils;
        context = Singleton<JavaObjectContainer>.Instance.CurrentActivity;
        RegistBatteryReceiver();
        RegistVolumeReceiver();
        RegistWifiRssiReceiver();
        RegistBluetoothReceiver();
        // Handlers for the queued messages produced by the volume, Wi-Fi signal and Bluetooth
        // callbacks; the battery callback has no message step.
        SingletonMono<MessageCenter>.Instance.RegistMessage("ON_VOLUME_CHANGE", OnGetVolumeMessage);
        SingletonMono<MessageCenter>.Instance.RegistMessage("WIFI_RSSI_CHANGE", OnGetWifiRssiMessage);
        SingletonMono<MessageCenter>.Instance.RegistMessage("BLUETOOTH_CHANGE", OnGetBluetoothChangeMessage);

        // Download results from FileDownloadManager drive either installation (complete) or the
        // OnDownloadApkFail event (fail).
        Singleton<FileDownloadManager>.Instance.OnApkDownloadComplete += OnApkDownloadComplete;
        Singleton<FileDownloadManager>.Instance.OnApkDownloadFail += OnApkDownloadFail;
        // Raising OnWifiChange with true starts an update check that does not force the dialog.
        OnWifiChange += OnUpdateWifiChange;
    }

    /// <summary>
    /// 显示设置
    /// </summary>
    public void ShowSettings()
    {
        Singleton<SDKEnvironment>.Instance.GetSettingsEnvironment().StartSettings();
    }

    /// <summary>
    /// 显示wifi设置
    /// </summary>
    public void ShowWifiSettings()
    {
        Singleton<SDKEnvironment>.Instance.GetSettingsEnvironment().StartWifiSettings();
    }

    /// <summary>
    /// 显示蓝牙设置
    /// </summary>
    public void ShowBluetoothSettings()
    {
        Singleton<SDKEnvironment>.Instance.GetSettingsEnvironment().StartBluetoothSettings();
    }

    /// <summary>
    /// 显示控制器设置
    /// </summary>
    public void ShowControllerSettings()
    {
        Singleton<SDKEnvironment>.Instance.GetSettingsEnvironment().StartControllerSettings();
    }

    /// <summary>
    /// 显示TV投屏设置
    /// </summary>
    public void ShowTVScreeningSettings()
    {
        Singleton<SDKEnvironment>.Instance.GetSettingsEnvironment().StartTVScreeningSettings();
    }

    /// <summary>
    /// 获取电量
    /// </summary>
    /// <returns>电量数值</returns>
    public int GetBatteryLevel()
    {
        AndroidJavaObject activity = Singleton<JavaObjectContainer>.Instance.CurrentActivity;
        // Reads the level through the Java helper on each call; no value is cached here.
        return commonUtilsClass.CallStatic<int>("GetBatteryLevel", activity);
    }

    /// <summary>
    /// Passes the action name, level and status from the Java receiver straight to listeners,
    /// without going through MessageCenter.
    /// </summary>
    private void OnGetBatteryInfoCallback(string actionName, int level, int status)
    {
        OnGetBatteryInfo?.Invoke(actionName, level, status);
    }

    public float GetSystemVolume()
    {
        // The result is the level exactly as GetAudioLevel reports it, converted to float; for
        // example, a level of 7 returns 7f.
        int currentVolume = commonUtilsClass.CallStatic<int>("GetAudioLevel", context);
        int maxVolume = commonUtilsClass.CallStatic<int>("GetMaxAudioLevel", context);
        return currentVolume;
    }

    public void SetSystemVolume(int value)
    {
        int maxVolume = commonUtilsClass.CallStatic<int>("GetMaxAudioLevel", context);
        int currentVolume = commonUtilsClass.CallStatic<int>("GetAudioLevel", context);

        // SetVolume is called only when the requested level differs from the current one; asking
        // for 7 while the level is 7 makes no Java call.
        if (currentVolume != value)
        {
            Debug.LogError("SetSystemVolume:" + value);
            commonUtilsClass.CallStatic("SetVolume", value, context);
        }
    }

    public void SetVolumeUp()
    {
        // Steps one level up, clamped to 0..15; at 15 the sum 16 clamps back to 15, and SetVolume
        // is still called with it.
        int volume = Mathf.Clamp(commonUtilsClass.CallStatic<int>("GetAudioLevel", context) + 1, 0, 15);
        commonUtilsClass.CallStatic("SetVolume", volume, context);
    }

    public void SetVolumeDown()
    {
        // Mirror of SetVolumeUp: at 0, 0 - 1 clamps back to 0.
        int volume = Mathf.Clamp(commonUtilsClass.CallStatic<int>("GetAudioLevel", context) - 1, 0, 15);
        commonUtilsClass.CallStatic("SetVolume", volume, context);
    }

    private void OnGetVolumeCallback(int value)
    {
        // Queued dispatch moves the handling out of the Java callback and into MessageCenter's
        // processing of its queue, where OnGetVolumeMessage picks it up.
        SingletonMono<MessageCenter>.Instance.DispatchMessage(new VolumeChangeMessage(value), DispatchMessageType.Queued);
    }

    private void OnGetVolumeMessage(AbstractMessage message)
    {
        // The handler receives an AbstractMessage, so the name is checked before the cast to
        // VolumeChangeMessage.
        if (message.messageName == "ON_VOLUME_CHANGE")
        {
            VolumeChangeMessage m = (message as VolumeChangeMessage);
            int maxVolume = commonUtilsClass.CallStatic<int>("GetMaxAudioLevel", context);
            Debug.Log("Dev on Get Volue Change : " + m.value);
            if (OnVolumeChange != null)
            {
                // Listeners get the raw level as a float, on the same scale that GetSystemVolume
                // returns.
                OnVolumeChange((float)(m.value));
            }
        }
    }
    #region WifiRssi

    /// <summary>
    /// 获取wifi强度
    /// </summary>
    /// <returns>wifi强度数值 0 - 4</returns>
    public int GetWifiRssi()
    {
        return commonUtilsClass.CallStatic<int>("GetWifiRssi", context);
    }

    public bool GetWifiState()
    {
        // Counts both local-network and carrier-data reachability as connected, so a mobile-data
        // link also returns true.
        return (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork || Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork);
    }

    private void OnWifiRssiChangeCallback(int value)
    {
        SingletonMono<MessageCenter>.Instance.DispatchMessage(new WifiRssiChangeMessage(value), DispatchMessageType.Queued);
    }

    private void OnGetWifiRssiMessage(AbstractMessage message)
    {
        if (message.messageName == "WIFI_RSSI_CHANGE")
        {
            WifiRssiChangeMessage m = (message as WifiRssiChangeMessage);

            if (OnWifiRssiChange != null)
            {
                OnWifiRssiChange(m.value);
            }
        }
    }
    #endregion
    #region Bluetooth

    public bool GetBluetoothState()
    {
        AndroidJavaObject activity = Singleton<JavaObjectContainer>.Instance.CurrentActivity;
        // This helper is called with no arguments, unlike the other helpers, which take the
        // context.
        return commonUtilsClass.CallStatic<bool>("GetBluetoothState");
    }

    private void OnBluetoothChangeCallback(bool isOn)
    {
        // Same queued pattern as volume; OnGetBluetoothChangeMessage raises OnBluetoothChange when
        // the message is processed.
        SingletonMono<MessageCenter>.Instance.DispatchMessage(new BluetoothChangeMessage(isOn), DispatchMessageType.Queued);
    }

    private void OnGetBluetoothChangeMessage(AbstractMessage message)
    {
        if (message.messageName == "BLUETOOTH_CHANGE")
        {
            BluetoothChangeMessage m = (message as BluetoothChangeMessage);

            if (OnBluetoothChange != null)
            {
                OnBluetoothChange(m.isOn);
            }
        }
    }
    #endregion

    /// <summary>
    /// Each server response is reported through OnGetAppUpdateInfo. The confirmation dialog opens
    /// only for a forced update, or when needDownloadAndInstall is true and OnDownloadApk has a
    /// handler.
    /// </summary>
    public void CheckAppUpdate(bool needDownloadAndInstall = false)
    {
        // Read before the request so the callback can compare it with forceVersionId.
        int currentVersionCode = GetVersionCode();

        HTTPController.Instance.GetUpdateInfo((UpdateAppValueObject updateAppData)=> {
            // latestVersion true means the installed build is current, so listeners are told that
            // no update exists.
            if (updateAppData.latestVersion)//没有新的版本
            {
                OnGetAppUpdateInfo?.Invoke(false, needDownloadAndInstall);
            }
            else//有新版本
            {
                // && binds tighter than ||, so the dialog condition has three alternatives: reNew
                // with no forceVersionId; reNew with a forceVersionId that contains the current
                // code as text (code 105 matches an entry "105"); or needDownloadAndInstall with
                // an OnDownloadApk handler set.
                OnGetAppUpdateInfo?.Invoke(true, needDownloadAndInstall);
                //这是强制升级立刻请求刷新界面
                if ((updateAppData.reNew && updateAppData.forceVersionId == null)
                || (updateAppData.reNew && updateAppData.forceVersionId != null && updateAppData.forceVersionId.Contains(currentVersionCode + "")) 
                || needDownloadAndInstall && OnDownloadApk != null)
                {
                    // The top bar is given the target version code and download URL; the dialog
                    // passes OnDownloadApk for the first button 是 and no action for 否.
                    SingletonMono<LormeroWindowsController>.Instance.topBarBehaviour.updateVersionCode= updateAppData.versionCode;
                    SingletonMono<LormeroWindowsController>.Instance.topBarBehaviour.updateDownloadUrl= updateAppData.downloadUrl;
                    Singleton<WindowManager>.Instance.ShowDialogDouble("是否升级至" + updateAppData.version + "版本", OnDownloadApk, null, "是", "否");
                }
            }
        }, null);
    }

    public void UpdateApp()
    {
        // Passes true, so the dialog path is also taken for non-forced updates whenever
        // OnDownloadApk has a handler.
        CheckAppUpdate(true);
    }

    public int GetVersionCode()
    {
        return commonUtilsClass.CallStatic<int>("GetVersionCode", context);
    }

    /// <summary>
    /// Every path ends in a silent install of apkPath: directly when no download task matches, and
    /// otherwise after the app-list request, in both its success and failure callbacks.
    /// </summary>
    private void OnApkDownloadComplete(string apkPath)
    {
        if(OnInstallingApk!=null)
        {
            OnInstallingApk.Invoke();
        }

        // The finished file is matched on the task's videoPath, so a task is found only when that
        // path equals apkPath exactly.
        FileDownloadTask fileDownloadTask = Singleton<FileDownloadManager>.Instance.GetApkDownloadFile().Find((FileDownloadTask p) => p.videoPath == apkPath);
        if (fileDownloadTask != null)
        {
            AppStorePagelistRequest pagelistRequest = new AppStorePagelistRequest();
            // A page size of int.MaxValue asks for all matching records in one page; only the
            // first record is used below.
            pagelistRequest.pageSize = int.MaxValue;
            pagelistRequest.name = fileDownloadTask.name;
            pagelistRequest.deviceName = CommonUtils.GetDeviceName();

            HTTPController.Instance.GetAppPageList(pagelistRequest, (JsonData data) =>
            {
                Debug.LogFormat("下载数据埋点请求app数据： {0}", data.ToString());
                AppStorePagelistResponse appResult = JsonMapper.ToObject<AppStorePagelistResponse>(data.ToJson());

                // With no records the statistic is skipped, but the install below still runs.
                if (appResult.records.Count > 0)
                {
                    Debug.Log("APP所有版本的下载量 数据埋点");
                    // The key selects AppDownlodaFinishDataStatistic from StatisticBusiness's
                    // table; the first record's app id, name, version and package name become the
                    // extra payload.
                    AppDownlodaFinishDataStatistic statisticObj = statisticBusiness.StartRecordStatisticEvent<AppDownlodaFinishDataStatistic, AppDownlodaFinishData>("APP_DOWNLOAD_FINISH");

                    AppstorenativeParams clickParams = new AppstorenativeParams();
                    clickParams.location = PageID.APP_STORE.ToString();

                    AppstoreExtra clickExtra = new AppstoreExtra();
                    clickExtra.appId = appResult.records[0].appId.ToString();
                    clickExtra.appName = appResult.records[0].name;
                    clickExtra.version = appResult.records[0].version;
                    clickExtra.pkgName = appResult.records[0].packageName;

                    AppDownlodaFinishData uploadData = new AppDownlodaFinishData();
                    uploadData.type = "APP_DOWNLOAD_FINISH";
                    uploadData.@params = clickParams;
                    uploadData.extra = clickExtra;

                    statisticBusiness.UploadStatisticEvent<AppDownlodaFinishDataStatistic, AppDownlodaFinishData>(statisticObj, uploadData);
                }
                Debug.Log("Dev Install Pacakge : " + apkPath);
                Singleton<SDKEnvironment>.Instance.GetSettingsEnvironment().SlientInstallPackage(apkPath);
            }, (string go)=> {
                Debug.Log(string.Format("获取失败:{0}", go));
                // A failed lookup still installs the package; only the statistic is skipped.
                Singleton<SDKEnvironment>.Instance.GetSettingsEnvironment().SlientInstallPackage(apkPath);
            });
        }
        else
        {
            Debug.Log("Dev Install Pacakge : " + apkPath);
            Singleton<SDKEnvironment>.Instance.GetSettingsEnvironment().SlientInstallPackage(apkPath);
        }

    }
    private void OnApkDownloadFail()
    {
        if (OnDownloadApkFail != null)
        {
            OnDownloadApkFail.Invoke();
        }
    }

    private void OnUpdateWifiChange(bool isConnect)
    {
        // Only a connect (true) starts a check; a disconnect is ignored.
        if (isConnect)
        {
            CheckAppUpdate(false);
        }
    }

    /// <summary>
    /// Registers the receiver with the activity, then attaches the proxy that receives its
    /// callbacks; the three other Regist methods follow the same two steps.
    /// </summary>
    private void RegistBatteryReceiver()
    {
        AndroidJavaClass broadcastRegisterManager = Singleton<JavaObjectContainer>.Instance.BroadcastRegisterManager;
        broadcastRegisterManager.CallStatic("RegistBatteryReceiver", context);
        broadcastRegisterManager.CallStatic("SetBatteryBroadcastListener", batteryBroadcastReceiverCallbackListenerProxy);
    }
    private void RegistVolumeReceiver()
    {
        AndroidJavaClass broadcastRegisterManager = Singleton<JavaObjectContainer>.Instance.BroadcastRegisterManager;
        broadcastRegisterManager.CallStatic("RegistVolumeReceiver", context);
        broadcastRegisterManager.CallStatic("SetVolumeBroadcastListener", volumeBroadcastReceiverCallbackListenerProxy);
    }

    private void RegistWifiRssiReceiver()
    {
        AndroidJavaClass broadcastRegisterManager = Singleton<JavaObjectContainer>.Instance.BroadcastRegisterManager;
        broadcastRegisterManager.CallStatic("RegistWifiReceiver", context);
        broadcastRegisterManager.CallStatic("SetWifiBroadcastListener", wifiRssiBroadcastReceiverCallbackListenerProxy);
    }

    private void RegistBluetoothReceiver()
    {
        AndroidJavaClass broadcastRegisterManager = Singleton<JavaObjectContainer>.Instance.BroadcastRegisterManager;
        broadcastRegisterManager.CallStatic("RegistBluetoothReceiver", context);
        broadcastRegisterManager.CallStatic("SetBluetoothBroadcastListener", bluetoothBroadcastReceiverCallbackListenerProxy);
    }


    #region 兼容不同机型 vr 8k功能
    public bool IsSupport8kPlayer() {
        AndroidJavaObject commonUtils = Singleton<JavaObjectContainer>.Instance.CommonUtils;
        // Returns true only when the Java helper's device name equals V901 exactly; any other
        // string, including a difference in case, gives false.
        return commonUtils.CallStatic<string>("GetDeviceName") == "V901";
    }
    #endregion 兼容不同机型 vr 8k功能
}
