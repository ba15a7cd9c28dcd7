/*
 * Bridges Unity to Android helpers that list local videos and installed apps, launch apps and
 * report package broadcasts, and stores per-video playback state in a "localmovie" table. Init
 * must run first: it sets the shared Java class handle and hands the three callback proxies to
 * Java. App-info and package-change callbacks are wrapped in messages and queued through
 * MessageCenter, then come back through the registered handlers, which invoke the public Action
 * properties. Video-info callbacks skip the queue and go straight to OnGetVideoInfo.
 */
using System;
using UnityEngine;
using DispatchMessageType = IxvoRa.Class.PostMessageType;

public class LocalDataBusiness : BusinessBase
{
    /// <summary>
    /// These proxies are static and created only while null, so a later Init keeps the first ones,
    /// and their callbacks stay bound to the instance that first ran Init.
    /// </summary>
    public static VideoInfoCallbackListenerProxy videoInfoCallbackListener;
    public static AppInfoCallbackListenerProxy appInfoCallbackListener;
    public static UninstallBroadcastReceiverCallbackListenerProxy uninstallBroadcastReceiverCallbackListener;
    /// <summary>
    /// Assigned only in Init; every method that calls Java through it throws a null reference if
    /// Init has not run.
    /// </summary>
    private static AndroidJavaClass commonUtilsClass;

    public Action<string> OnGetVideoInfo { get; set; }

    public Action<string, AndroidJavaObject> OnGetAppInfo { get; set; }

    public Action<string, string> OnAppUninstallSuccess { get; set; }

    public override void Init()
    {
        base.Init();

        if (videoInfoCallbackListener == null)
        {
            videoInfoCallbackListener = new VideoInfoCallbackListenerProxy(OnVideoInfoCallback);
        }

        if (appInfoCallbackListener == null)
        {
            appInfoCallbackListener = new AppInfoCallbackListenerProxy(OnAppInfoCallback);
        }

        if(uninstallBroadcastReceiverCallbackListener == null)
        {
            uninstallBroadcastReceiverCallbackListener = new UninstallBroadcastReceiverCallbackListenerProxy(OnBroadcastCallback);
        }

        commonUtilsClass = JavaObjectContainer.Instance.CommonUtils;
        // The proxies must already exist here, which is why they are created above before being
        // passed to Java.
        commonUtilsClass.CallStatic("SetVideoInfoCallbackListener", videoInfoCallbackListener);
        commonUtilsClass.CallStatic("SetAppInfoCallbackListener", appInfoCallbackListener);

        // These names must match exactly, including case, the names the handlers below compare
        // against, or the handlers ignore the message.
        MessageCenter.Instance.RegistMessage("On_LOCAL_APP_CALLBACK", OnAppInfoCallbackMessage);
        MessageCenter.Instance.RegistMessage("ON_PACKAGE_CHANGE",OnPackageChangeMessage);

        // Runs last because it reads the static uninstall proxy created above.
        RegistUninstallReceiver();
    }

    /// <summary>
    /// Returns nothing; the video list arrives later through OnVideoInfoCallback.
    /// </summary>
    public void GetLocalVideoList(bool isInternal)
    {
        AndroidJavaObject ac = JavaObjectContainer.Instance.CurrentActivity;
        commonUtilsClass.CallStatic("GetLocalVideoInfo", ac, isInternal);
    }

    /// <summary>
    /// A null jsondata is passed to Java unchanged; the app list arrives later via the queued
    /// OnGetAppInfo path.
    /// </summary>
    public void GetLocalAppList(string jsondata=null)
    {
        AndroidJavaObject ac = JavaObjectContainer.Instance.CurrentActivity;
        commonUtilsClass.CallStatic("GetInstallAppInfo", ac, jsondata);
    }

    public void StartApp(string packageName)
    {
        AndroidJavaObject ac = JavaObjectContainer.Instance.CurrentActivity;
        commonUtilsClass.CallStatic("StartApp", packageName, ac);
    }

    public void StartAppWithComponent(string packageName, string activityName)
    {
        AndroidJavaObject ac = JavaObjectContainer.Instance.CurrentActivity;
        commonUtilsClass.CallStatic("StartAppWithComponent", packageName, activityName, ac);
    }


    /// <summary>
    /// Updates the row for this path if one exists, otherwise inserts. The insert passes four
    /// values by position, so it depends on the table's column order being path, currentTime,
    /// playMode, playType. Enums are stored as quoted integers, for example a playMode of 2 becomes
    /// '2'.
    /// </summary>
    public void UploadLocalVideoToDatabase(string path,int currentTime,PlayModeEnum playMode,PlayTypeEnum playType)
    {
        bool status = SQLManager.Instance.IsExistField("localmovie", "path", "path", path);
        if (status)
        {
            Debug.Log("LocalData Upload Update" + currentTime.ToString() + " " + (int)playMode + " " + (int)playType);
            SQLManager.Instance.UpdateValues("localmovie",
                new string[] { "currentTime", "playMode", "playType" },
                new string[] { "'" + currentTime.ToString() + "'", "'" + ((int)playMode).ToString() + "'", "'" + ((int)playType).ToString() + "'"},
                "path",
                "=",
                "'"+EscapeSqlValue(path) + "'"
                );
        }
        else
        {
            Debug.Log("LocalData Upload Insert");
            SQLManager.Instance.InsertValues("localmovie", new string[] { "'" + EscapeSqlValue(path) + "'", "'" + currentTime + "'"
            ,"'"+ ((int)playMode).ToString() + "'","'"+((int)playType).ToString() + "'" });
        }
    }

    private static string EscapeSqlValue(string value)
    {
        // Doubles single quotes so a path like a'b.mp4 becomes a''b.mp4 inside a quoted SQL
        // literal; null stays null.
        return value == null ? null : value.Replace("'", "''");
    }

    /// <summary>
    /// If no row exists the ref arguments are left as passed, so callers must set defaults
    /// beforehand.
    /// </summary>
    public void SelectLocalVideoFromDatabase(string path,ref int currentTime,ref PlayModeEnum playMode,ref PlayTypeEnum playType)
    {
        bool status = SQLManager.Instance.IsExistField("localmovie", "path", "path", path);
        if (status)
        {
            Debug.Log("This value exist:" + path);
            string time = SQLManager.Instance.GetFieldValue("localmovie", "path",
                "currentTime", path);
            // An empty stored time gives -1, while an empty mode or type below gives enum value 0;
            // non-numeric text makes Convert.ToInt32 throw.
            currentTime = string.IsNullOrEmpty(time) ? -1 : Convert.ToInt32(time);

            string playModeString = SQLManager.Instance.GetFieldValue("localmovie", "path",
                "playMode", path);
            playMode = (PlayModeEnum)(string.IsNullOrEmpty(playModeString) ? 0 :Convert.ToInt32(playModeString));

            string playTypeString = SQLManager.Instance.GetFieldValue("localmovie", "path",
                "playType", path);
            playType = (PlayTypeEnum)(string.IsNullOrEmpty(playTypeString) ? 0 : Convert.ToInt32(playTypeString));

        }
        else
        {
            
            Debug.Log("This value do not exist:" + path);
        }
    }

    private void RegistUninstallReceiver()
    {
        AndroidJavaObject ac = JavaObjectContainer.Instance.CurrentActivity;
        AndroidJavaClass broadcastRegisterManagerClass = JavaObjectContainer.Instance.BroadcastRegisterManager;
        broadcastRegisterManagerClass.CallStatic("RegistUninstallReceiver", ac);
        broadcastRegisterManagerClass.CallStatic("SetUninstallBroadcastListener", uninstallBroadcastReceiverCallbackListener);
    }

    private void OnVideoInfoCallback(string videoInfoJson)
    {
        Debug.Log("DEV videoInfoCallback : " + videoInfoJson);

        if (OnGetVideoInfo != null)
        {
            OnGetVideoInfo(videoInfoJson);
        }
    }

    private void OnAppInfoCallback(string appInfoJson, AndroidJavaObject iconMap)
    {
        LogUtils.Log("DEV appInfoCallback : " + appInfoJson);

        // The payload is queued rather than handed to OnGetAppInfo here; subscribers get it when
        // MessageCenter dispatches to OnAppInfoCallbackMessage.
        MessageCenter.Instance.DispatchMessage(new LocalAppMessage(appInfoJson,iconMap), DispatchMessageType.Queued);
    }

    private void OnAppInfoCallbackMessage(AbstractMessage message)
    {
        if(message.messageName== "On_LOCAL_APP_CALLBACK")
        {
            // The as-cast yields null for any other message type, which would then fail when the
            // json field is read.
            LocalAppMessage localAppMessage = message as LocalAppMessage;
            if (OnGetAppInfo != null)
            {
                OnGetAppInfo(localAppMessage.json, localAppMessage.iconMap);
            }
        }  
    }

    private void OnPackageChangeMessage(AbstractMessage message)
    {
        if(message.messageName == "ON_PACKAGE_CHANGE")
        {
            PackageChangeMessage packageChangeMessage = (message as PackageChangeMessage);
            // A result of "1" triggers cleanup of the downloaded APK, looked up by the path
            // persistentDataPath plus appName plus ".apk", e.g. appName "demo" gives
            // persistentDataPath/demo.apk.
            if (packageChangeMessage.result.Equals("1"))
            {
                string localpath = System.IO.Path.Combine(Application.persistentDataPath, packageChangeMessage.appName + ".apk");
                Debug.Log("QA 安装完成需要删除的安装包路径： " + localpath);
                FileDownloadTask downloadTask = FileDownloadManager.Instance.GetApkDownloadFile().Find(p => p.videoPath == localpath);
                if (downloadTask != null)
                {
                    if (downloadTask.fileType == FileType.ApkFile)
                    {
                        Debug.Log("安装完成，请求删除安装包=====>" + localpath);
                        //如果任务还在下载，先暂停
                        if (downloadTask.state == FileDownloadState.loading)
                        {
                            // A download still in progress is paused first, before it is deleted.
                            FileDownloadManager.Instance.PauseDownload(downloadTask);
                        }
                        //删除
                        FileDownloadManager.Instance.DeleteDownload(downloadTask);
                    }
                }
            }
            // Subscribers are told of every package change, whatever the result value, not only of
            // removals.
            if (OnAppUninstallSuccess != null)
            {
                OnAppUninstallSuccess(packageChangeMessage.result, packageChangeMessage.appName);
            }
        }
    }

    private void OnBroadcastCallback(string actionName,string appName)
    {
        Debug.Log("DEV " + GetType().Name + " : OnBroadcastCallback :" + actionName);

        // The broadcast is queued as a PackageChangeMessage and handled later by
        // OnPackageChangeMessage.
        MessageCenter.Instance.DispatchMessage(new PackageChangeMessage(actionName,appName), DispatchMessageType.Queued);
    }

}
