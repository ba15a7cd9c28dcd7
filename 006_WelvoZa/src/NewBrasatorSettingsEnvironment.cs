/*
 * Forwards settings requests to Brasator-named static Java methods with the activity taken once at
 * construction, like BrasatorSettingsEnvironment, but installs packages through the Java helper
 * and returns literal identity values instead of Constants.
 */
using UnityEngine;
using IxvoRa.Class;

public class NewBrasatorSettingsEnvironment : ISettingsEnvironment
{
    AndroidJavaClass commonUtilsClass;
    AndroidJavaObject context;

    /// <summary>
    /// The Java handles come from the JavaObjectContainer singleton and are kept for the handler's
    /// lifetime, so that container must be set up first.
    /// </summary>
    public NewBrasatorSettingsEnvironment()
    {
        commonUtilsClass = Singleton<JavaObjectContainer>.Instance.CommonUtils;
        context = Singleton<JavaObjectContainer>.Instance.CurrentActivity;
    }

    public void SetLauncher()
    {
    }

    /// <summary>
    /// StartAppSettings and StartSettings both call StartBrasatorSettings, so they open the same
    /// screen.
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
    /// Installs through the Java helper with mode 1, unlike the mode 0 used by the Velbebex and Dpvr
    /// handlers.
    /// </summary>
    public void SlientInstallPackage(string path)
    {
        commonUtilsClass.CallStatic("InstallPackage", context, path, 1);
    }

    public string GetAppStoreName()
    {
        return "com.ssnwt.appstore";
    }

    public string GetUpdateChannelId()
    {
        return "vr_sw_app";
    }

    public string GetDeviceChip()
    {
        return "neptune-y2";
    }

    public string GetEventTrackingChannelId()
    {
        return "0137_CAAAF001204003700000000";
    }


    /// <summary>
    /// The tracking id above is this value with a prefix; update both together.
    /// </summary>
    public string GetChannelId()
    {
        return "CAAAF001204003700000000";
    }
}
