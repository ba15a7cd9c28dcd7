/*
 * Shows a fixed toast through the WindowManager singleton for each of the five settings requests
 * instead of opening any screen; launcher, screening and install requests do nothing.
 */
using IxvoRa.Class;
/// <summary>
/// Shows the same toasts as HVRSettingsEnvironment, but only the update channel id carries a value;
/// the store name, chip, tracking and channel ids are empty strings.
/// </summary>
public class NewHVRSettingsEnvironment : ISettingsEnvironment
{
    public void SetLauncher()
    {
    }

    public void StartAppSettings()
    {
        Singleton<WindowManager>.Instance.ShowToast( "请进入手机应用管理界面");
    }

    public void StartBluetoothSettings()
    {
        Singleton<WindowManager>.Instance.ShowToast( "请进入手机蓝牙设置");
    }

    public void StartControllerSettings()
    {
        Singleton<WindowManager>.Instance.ShowToast( "请进入手机遥控器设置");
    }

    public void StartSettings()
    {
        Singleton<WindowManager>.Instance.ShowToast( "请进入手机系统设置");
    }

    public void StartWifiSettings()
    {
        Singleton<WindowManager>.Instance.ShowToast( "请进入手机Wifi设置");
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
        return string.Empty;
    }

    public string GetEventTrackingChannelId()
    {
        return string.Empty;
    }


    public string GetChannelId()
    {
        return string.Empty;
    }
}
