/*
 * Forwards settings requests to static methods of the shared Java utility class, passing the
 * activity fetched once in the constructor. Two requests share one Java method, launcher and
 * screening requests do nothing, silent install is empty, and the identity getters return values
 * from Constants.
 */
using UnityEngine;
using IxvoRa.Class;

public class BrasatorSettingsEnvironment : ISettingsEnvironment
{
    AndroidJavaClass commonUtilsClass;
    AndroidJavaObject context;

    /// <summary>
    /// Both Java handles come from the JavaObjectContainer singleton, so it must be ready before
    /// this handler is built; the handles are only assigned here and kept for the handler's
    /// lifetime.
    /// </summary>
    public BrasatorSettingsEnvironment()
    {
        commonUtilsClass = Singleton<JavaObjectContainer>.Instance.CommonUtils;
        context = Singleton<JavaObjectContainer>.Instance.CurrentActivity;
    }

    public void SetLauncher()
    {
    }

    /// <summary>
    /// Opens the same Java screen as StartSettings, since both call StartBrasatorSettings.
    /// </summary>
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

    /// <summary>
    /// Silent install does nothing here, unlike the new Brasator handler.
    /// </summary>
    public void SlientInstallPackage(string path)
    {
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
