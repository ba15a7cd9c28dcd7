/*
 * Settings handler whose requests all do nothing and whose identity getters all return empty
 * strings.
 */
using UnityEngine;
using IxvoRa.Class;

public class GvrSettingsEnvironment : ISettingsEnvironment
{
    AndroidJavaClass commonUtilsClass;
    AndroidJavaObject context;

    /// <summary>
    /// Reads the Java utility class and current activity from the JavaObjectContainer singleton, so
    /// that container must be available when this handler is constructed, as with the Java-backed
    /// handlers.
    /// </summary>
    public GvrSettingsEnvironment()
    {
        commonUtilsClass = Singleton<JavaObjectContainer>.Instance.CommonUtils;
        context = Singleton<JavaObjectContainer>.Instance.CurrentActivity;
    }

    public void SetLauncher()
    {
    }

    public void StartAppSettings()
    {
    }

    public void StartBluetoothSettings()
    {
    }

    public void StartControllerSettings()
    {
    }

    public void StartSettings()
    {
    }

    public void StartWifiSettings()
    {
    }

    public void StartTVScreeningSettings()
    {
    }

    public void SlientInstallPackage(string path)
    {
    }

    public string GetAppStoreName()
    {
        // Empty rather than null, so callers can compare or concatenate the result without a null
        // check.
        return string.Empty;
    }

    public string GetUpdateChannelId()
    {
        return string.Empty;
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
