/*
 * Settings requests and package installs go through the shared Java utility class, TV screening
 * starts an app component through LocalDataBusiness, and the identity getters return fixed
 * literals. The Java handles are read once from JavaObjectContainer, which must be ready when this
 * handler is built.
 */
using UnityEngine;
using IxvoRa.Class;

/// <summary>
/// Settings handler that sends each settings request to its own Velbebex-named static Java method,
/// using the activity captured at construction.
/// </summary>
public class VelbebexSettingsEnvironment : ISettingsEnvironment
{
    AndroidJavaClass commonUtilsClass;
    AndroidJavaObject context;

    public VelbebexSettingsEnvironment()
    {
        commonUtilsClass = Singleton<JavaObjectContainer>.Instance.CommonUtils;
        context = Singleton<JavaObjectContainer>.Instance.CurrentActivity;
    }

    public void SetLauncher()
    {
    }

    public void StartAppSettings(){
        commonUtilsClass.CallStatic("StartVelbebexApplicationSettings", context);
    }

    public void StartBluetoothSettings(){
        commonUtilsClass.CallStatic("StartVelbebexBluetoothSettings", context);
    }

    public void StartControllerSettings(){
        commonUtilsClass.CallStatic("StartVelbebexControllerSettings", context);
    }

    public void StartSettings(){
        commonUtilsClass.CallStatic("StartVelbebexSettings", context);
    }

    public void StartWifiSettings(){
        commonUtilsClass.CallStatic("StartVelbebexWifiSettings", context);
    }

    public void StartTVScreeningSettings()
    {
        // Starts the app by package plus activity class, not by package alone as the Dpvr handler
        // does.
        Singleton<BusinessManager>.Instance.GetBusiness<LocalDataBusiness>(BusinessName.LocalDataBusiness).StartAppWithComponent("com.pvr.shortcut", "com.pvr.shortcut.MainActivity");
    }

    public void SlientInstallPackage(string path)
    {
        // Logs the path, then installs with mode 0, the same mode the Dpvr handler passes.
        Debug.Log("ABC velbebex install package:" + path);
        commonUtilsClass.CallStatic("InstallPackage", context, path, 0);
    }

    public string GetAppStoreName(){
        return "com.picovr.store";
    }

    public string GetUpdateChannelId(){
        return "vr_velbebex_app";
    }

    public string GetDeviceChip()
    {
        return "msm8998";
    }

    public string GetEventTrackingChannelId()
    {
        return "0137_CAAAF001204003500000000";
    }


    /// <summary>
    /// Same value as the tracking id without its prefix; keep the two in step.
    /// </summary>
    public string GetChannelId()
    {
        return "CAAAF001204003500000000";
    }
}
