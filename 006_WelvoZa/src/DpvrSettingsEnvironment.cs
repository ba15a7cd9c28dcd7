/*
 * Routes each settings request to a Dpvr-named static method of the shared Java utility class with
 * the activity cached at construction. SetLauncher registers a fixed launcher package, TV
 * screening starts an app through LocalDataBusiness, and the identity getters return fixed
 * literals.
 */
using UnityEngine;
using IxvoRa.Class;

public class DpvrSettingsEnvironment : ISettingsEnvironment
{
    AndroidJavaClass commonUtilsClass;
    AndroidJavaObject context;

    public DpvrSettingsEnvironment()
    {
        commonUtilsClass = Singleton<JavaObjectContainer>.Instance.CommonUtils;
        context = Singleton<JavaObjectContainer>.Instance.CurrentActivity;
    }

    /// <summary>
    /// Both Java calls receive the same package string, the second also naming an activity class,
    /// so changing the package means changing both.
    /// </summary>
    public void SetLauncher(){
        commonUtilsClass.CallStatic("SetDpvrLauncher", context, "cn.lormero.mgpvrlauncher");
        commonUtilsClass.CallStatic("setDpvrHomeKeyApp", context, "cn.lormero.mgpvrlauncher", "com.dpvr.sdk.DpvrActivity");
    }

    public void StartAppSettings(){
        commonUtilsClass.CallStatic("StartDpvrAppSettings", context);
    }

    public void StartBluetoothSettings(){
        commonUtilsClass.CallStatic("StartDpvrBluetoothSettings", context);
    }

    public void StartControllerSettings(){
        commonUtilsClass.CallStatic("StartDpvrControllerSettings", context);
    }

    public void StartSettings(){
        commonUtilsClass.CallStatic("StartDpvrSettings", context);
    }

    public void StartWifiSettings(){
        commonUtilsClass.CallStatic("StartDpvrWifiSettings", context);
    }

    public void StartTVScreeningSettings()
    {
        // Unlike the other requests, this goes through the LocalDataBusiness lookup rather than
        // the Java utility class, starting an app by package name alone.
        Singleton<BusinessManager>.Instance.GetBusiness<LocalDataBusiness>(BusinessName.LocalDataBusiness).StartApp("com.dpvr.screenserver");
    }

    /// <summary>
    /// Installs through the shared Java helper with mode 0; the Brasator and Qiyi handlers pass 1
    /// instead.
    /// </summary>
    public void SlientInstallPackage(string path)
    {
        commonUtilsClass.CallStatic("InstallPackage", context, path, 0);
    }

    public string GetAppStoreName(){
        return "com.dpvr.appstore";
    }

    public string GetUpdateChannelId(){
        return "vr_dp_app";
    }

    public string GetDeviceChip()
    {
        return "sdm710";
    }

    public string GetEventTrackingChannelId()
    {
        // The tracking id is the channel id below with a prefix added; keep the two in step.
        return "0137_CAAAF001204003600000000";
    }


    public string GetChannelId()
    {
        return "CAAAF001204003600000000";
    }
}
