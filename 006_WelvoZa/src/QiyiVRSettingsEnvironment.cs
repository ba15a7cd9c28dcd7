/*
 * Forwards settings requests to Qiyi-named static Java methods with the activity cached at
 * construction, and installs packages through the shared Java helper. Launcher and screening
 * requests do nothing; the identity getters return fixed literals, with an empty store name.
 */
using UnityEngine;
using IxvoRa.Class;

public class QiyiVRSettingsEnvironment : ISettingsEnvironment
{
    AndroidJavaClass commonUtilsClass;
    AndroidJavaObject context;

    /// <summary>
    /// The activity read from the JavaObjectContainer singleton is logged and kept for later calls,
    /// so that container must be ready before construction.
    /// </summary>
    public QiyiVRSettingsEnvironment()
    {
        commonUtilsClass = Singleton<JavaObjectContainer>.Instance.CommonUtils;
        context = Singleton<JavaObjectContainer>.Instance.CurrentActivity;
        Debug.Log("XYZ context 赋值： "+context);
    }

    public void SetLauncher()
    {
    }

    /// <summary>
    /// Shares its Java method with StartSettings, so both requests open the same screen.
    /// </summary>
    public void StartAppSettings(){
        commonUtilsClass.CallStatic("StartQiyiSetting", context);
    }

    public void StartBluetoothSettings(){
        commonUtilsClass.CallStatic("StartQiyitBluetoothSettings", context);
    }

    public void StartControllerSettings(){
        commonUtilsClass.CallStatic("StartQiyiControllerSettings", context);
    }

    public void StartSettings(){
        commonUtilsClass.CallStatic("StartQiyiSetting", context);
    }

    public void StartWifiSettings(){
        commonUtilsClass.CallStatic("StartQiyiWifiSettings", context);
    }

    public void StartTVScreeningSettings()
    {

    }

    /// <summary>
    /// Installs through the Java helper with mode 1, the same mode as the new Brasator handler.
    /// </summary>
    public void SlientInstallPackage(string path)
    {
        // The activity is logged again before installing, showing whether it is still set at
        // install time.
        Debug.Log("XYZ IQIYI 安装APK : context===>" + context);
        commonUtilsClass.CallStatic("InstallPackage", context, path, 1);
    }

    public string GetAppStoreName(){
        return string.Empty;
    }

    public string GetUpdateChannelId(){
        return "vr_iqiyi_app";
    }

    public string GetDeviceChip()
    {
        return "msm8998";
    }

    public string GetEventTrackingChannelId()
    {
        return "0137_CAAAF001204003900000000";
    }


    public string GetChannelId()
    {
        return "CAAAF001204003900000000";
    }
}
