/*
 * Settings profile whose settings methods open nothing natively and instead show a toast telling
 * the user which phone settings screen to visit: app management, Bluetooth, remote control, system
 * or Wi-Fi. SetLauncher caches the Java CommonUtils class and the current activity for
 * SlientInstallPackage. SetLauncher therefore has to run before any install.
 */
using LANMETO.SystemEvents;
using Singleton;
using UnityEngine;

public class WaveSettingsEnvironment : ISettingsEnvironment
{
    private AndroidJavaClass commonUtilsClass;
    private AndroidJavaObject context;

    public void SetLauncher()
    {
        // The handles are cached here instead of in a constructor, so they stay null until
        // SetLauncher runs.
        commonUtilsClass = JavaObjectContainer.Instance.CommonUtils;
        context = JavaObjectContainer.Instance.CurrentActivity;
    }

    public void StartAppSettings()
    {
        WindowManager.Instance.ShowToast("请进入手机应用管理界面",2);
    }

    public void StartBluetoothSettings()
    {
        WindowManager.Instance.ShowToast("请进入手机蓝牙设置", 2);
    }

    public void StartControllerSettings()
    {
        WindowManager.Instance.ShowToast("请进入手机遥控器设置", 2);
    }

    public void StartSettings()
    {
        WindowManager.Instance.ShowToast("请进入手机系统设置", 2);
    }

    public void StartWifiSettings()
    {
        WindowManager.Instance.ShowToast("请进入手机Wifi设置", 2);
    }

    public void StartTVScreeningSettings()
    {
        return;
    }

    public void SlientInstallPackage(string path)
    {
        // Uses the handles cached by SetLauncher and passes the activity, the path and the fixed
        // value 1 to the static Java InstallPackage method.
        commonUtilsClass.CallStatic("InstallPackage", context, path, 1);
    }

    public string GetAppStoreName()
    {
        return string.Empty;
    }

    public string GetUpdateChannelId()
    {
        return "vr_wave_app";
    }

    public string GetDeviceChip()
    {
        return "msm8998";
    }

    public string GetEventTrackingChannelId()
    {
        // The event-tracking id is the channel id with "0137_" in front.
        return "0137_BAAAF001204004200000000";
    }

    public string GetChannelId()
    {
        return "BAAAF001204004200000000";
    }
}
