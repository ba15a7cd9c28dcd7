/*
 * Each settings method passes the cached current activity to a static Java method on CommonUtils,
 * and the getters return fixed strings for the store package, update channel, chip and channels.
 */
using UnityEngine;
using LANMETO.SystemEvents;

/// <summary>
/// Settings profile for the Brasator headset; it opens native settings screens through static Java
/// methods on CommonUtils.
/// </summary>
public class BrasatorSettingsEnvironment : ISettingsEnvironment
{
    private AndroidJavaClass commonUtilsClass;
    private AndroidJavaObject context;

    /// <summary>
    /// The Java handles are cached in the constructor, so JavaObjectContainer must be ready before
    /// this profile is created; the Wave profile caches them in SetLauncher instead.
    /// </summary>
    public BrasatorSettingsEnvironment()
    {
        commonUtilsClass = JavaObjectContainer.Instance.CommonUtils;
        context = JavaObjectContainer.Instance.CurrentActivity;
    }

    /// <summary>
    /// Nothing to do here, because the constructor has already cached the Java handles.
    /// </summary>
    public void SetLauncher()
    {
    }

    public void StartAppSettings()
    {
        // StartAppSettings and StartSettings call the same Java method, so both open the same
        // screen.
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
        return;
    }

    public void SlientInstallPackage(string path)
    {
        // Same InstallPackage call and argument order as the Wave profile: activity, path, then
        // the fixed value 1.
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
        return "exynos8895";
    }

    public string GetEventTrackingChannelId()
    {
        // The event-tracking id is the channel id with "0137_" in front, for example "0137_" plus
        // "CAAAF001204003700000000".
        return "0137_CAAAF001204003700000000";
    }

    public string GetChannelId()
    {
        return "CAAAF001204003700000000";
    }
}
