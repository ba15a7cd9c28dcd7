/*
 * Opens no screens: the five settings requests each show a fixed toast through the WindowManager
 * singleton, while launcher, screening and install requests do nothing. Only the update channel,
 * chip, tracking and channel ids carry values; the store name is empty.
 */
using UnityEngine;
using IxvoRa.Class;

public class HVRSettingsEnvironment : ISettingsEnvironment
{
    public void SetLauncher()
    {
    }

    public void StartAppSettings()
    {
        Singleton<WindowManager>.Instance.ShowToast("请进入手机应用管理界面");
    }

    public void StartBluetoothSettings()
    {
        Singleton<WindowManager>.Instance.ShowToast("请进入手机蓝牙设置");
    }

    public void StartControllerSettings()
    {
        Singleton<WindowManager>.Instance.ShowToast("请进入手机遥控器设置");
    }

    public void StartSettings()
    {
        Singleton<WindowManager>.Instance.ShowToast("请进入手机系统设置");
    }

    public void StartWifiSettings()
    {
        Singleton<WindowManager>.Instance.ShowToast("请进入手机Wifi设置");
    }

    public void StartTVScreeningSettings()
    {

    }

    public void SlientInstallPackage(string path)
    {
    }

    public string GetAppStoreName()
    {
        return string.Empty;
    }

    public string GetUpdateChannelId()
    {
        return "vr_hw_app";
    }

    public string GetDeviceChip()
    {
        return "kirin980";
    }

    public string GetEventTrackingChannelId()
    {
        // The tracking id equals the channel id with a prefix, so the two literals change
        // together.
        return "0137_CAAAF001204003800000000";
    }


    public string GetChannelId()
    {
        return "CAAAF001204003800000000";
    }
}
