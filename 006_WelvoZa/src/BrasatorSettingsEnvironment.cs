using UnityEngine;
using IxvoRa.Class;

/// <summary>
/// All ids and names come from shared constants instead of inline literals, so change them in the
/// constants class.
/// </summary>
public class BrasatorSettingsEnvironment : ISettingsEnvironment
{
    AndroidJavaClass commonUtilsClass;
    AndroidJavaObject context;

    /// <summary>
    /// The Java handles are fetched once here, so JavaObjectContainer must be ready before this
    /// constructor runs.
    /// </summary>
    public BrasatorSettingsEnvironment()
    {
        commonUtilsClass = Singleton<JavaObjectContainer>.Instance.CommonUtils;
        context = Singleton<JavaObjectContainer>.Instance.CurrentActivity;
    }

    public void SetLauncher()
    {
    }

    public void StartAppSettings()
    {
        commonUtilsClass.CallStatic("StartBrasatorSettings", context);
    }

    public void StartBluetoothSettings()
    {
        commonUtilsClass.CallStatic("StartBrasatorBluetoothSettings", context);
    }

    public void StartControllerSettings()
    {
        commonUtilsClass.CallStatic("StartBrasatorControllerSettings", context);
    }

    /// <summary>
    /// Same Java method as StartAppSettings; both open the one settings screen.
    /// </summary>
    public void StartSettings()
    {
        commonUtilsClass.CallStatic("StartBrasatorSettings", context);
    }

    public void StartWifiSettings()
    {
        commonUtilsClass.CallStatic("StartBrasatorWifiSettings", context);
    }

    public void StartTVScreeningSettings()
    {
    }

    public void SlientInstallPackage(string path)
    {
        commonUtilsClass.CallStatic("InstallPackage", context, path, 1);
    }

    public string GetAppStoreName()
    {
        return Constants.BRASATOR_STORE_APP_PACKAGENAME;
    }

    public string GetUpdateChannelId()
    {
        return Constants.BRASATOR_APPSTORE_UPDATESERVERID;
    }

    public string GetDeviceChip()
    {
        return Constants.BRASATOR_XR_SDK_CHIP;
    }

    public string GetEventTrackingChannelId()
    {
        return Constants.BRASATOR_STROE_EVENTTRACKING_CHANNELID;
    }


    public string GetChannelId()
    {
        return Constants.BRASATOR_STORE_CHANNELID;
    }
}
