/*
 * Drives one row of the app-update list. SetData fills the name, version, size and icon from a
 * NewRecoder, wires the four buttons and subscribes to the download manager's progress and
 * completion events. It also restores the row's progress and pause state by matching an existing
 * APK task on its local path. Clicking update sends a click statistic, fetches app details by
 * package id, then the download address, and starts an APK download whose task is kept in
 * m_downLoadTask. Pause, continue and cancel act on that task, and the event handlers only update
 * the row whose task they match.
 */
using LitJson;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using cool.jalrenor.vrplayer.Jalrizo.Network.GetReqTest;

public class AppManagerUpdateItem : ItemBase<NewRecoder>, IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler, IPointerUpHandler
{
    public RawImage icon;
    public Text appName;
    public Text appVersion;
    public Text appSize;
    public Text percent;
    public Slider percentSld;

    public Button cancleBtn;//取消
    public Button continueBtn;//继续
    public Button pauseBtn;//暂停
    public Button updateBtn;//更新

    /// <summary>
    /// Two entries are used: index 0 is shown after cancel or completion, and index 1 while a
    /// download exists or is paused, so the array needs at least two elements.
    /// </summary>
    public GameObject[] removeAbleObj;

    public Image hightLightImg;
    /// <summary>
    /// AppStore
    /// </summary>
    private NewRecoder m_data;
    /// <summary>
    /// Null until SetData finds a matching task or OnDownLoad starts one; while it is null the
    /// pause, progress and completion handlers return early, and cancel only resets the display.
    /// </summary>
    private FileDownloadTask m_downLoadTask;//下载任务
    /// <summary>
    /// True means the next OnPause call resumes the download; OnPause flips it after each pause or
    /// resume.
    /// </summary>
    private bool isPause;

    /// <summary>
    /// 用户行为数据打点
    /// </summary>
    private StatisticBusiness statisticBusiness = null;
    /// <summary>
    /// Sent as params.location in every click statistic from this row.
    /// </summary>
    private const string location = "VR_APP_UPDATABLE";

    public void OnPointerDown(PointerEventData eventData)
    {
        
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        hightLightImg.gameObject.SetActive(true);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        hightLightImg.gameObject.SetActive(false);
    }

    public override void SetData(NewRecoder data)
    {
        // Fetched here, which is why the click handlers depend on SetData having run first.
        statisticBusiness = BusinessManager.Instance.GetBusiness<StatisticBusiness>(BusinessName.StatisticBusiness);
        m_data = data;
        updateBtn.onClick.AddListener(OnDownLoad);
        cancleBtn.onClick.AddListener(OnCancle);
        pauseBtn.onClick.AddListener(OnPause);
        // continueBtn and pauseBtn share OnPause, which picks resume or pause from isPause.
        continueBtn.onClick.AddListener(OnPause);

        //添加文件下载监听
        FileDownloadManager.Instance.TaskProcessChangedEvent -= TaskProcessChangedEvent;
        FileDownloadManager.Instance.OnApkDownloadComplete -= OnApkDownloadComplete;
        FileDownloadManager.Instance.TaskProcessChangedEvent += TaskProcessChangedEvent;
        FileDownloadManager.Instance.OnApkDownloadComplete += OnApkDownloadComplete;
        HTTPController.Instance.GetPicture(data.icon, (Texture2D texture) =>
        {
            // The texture arrives later in a callback; Unity's null check on icon also catches a
            // destroyed component.
            if (icon != null && texture != null)
            {
                icon.texture = texture;
            }
        }, 0, 0);

        appName.text = data.name;
        appVersion.text = string.Format("版本:{0}", data.version);
        appSize.text = string.Format("（大小:{0}）",data.printSize);

        //检测本地是否有安装包  显示的更新状态应当为本地下载状态
        //查询当前APP是否正在下载

        List<FileDownloadTask> downloads = FileDownloadManager.Instance.GetApkDownloadFile();
        // Tasks are matched by file path, so an app named Demo maps to
        // persistentDataPath/Demo.apk.
        string localpath = Path.Combine(Application.persistentDataPath, m_data.name + ".apk");
        m_downLoadTask = downloads.Find(p => p.videoPath == localpath);
        // A loaded task falls to the else branch and is shown as 0%, the same as having no task.
        if (m_downLoadTask != null && m_downLoadTask.state != FileDownloadState.loaded)
        {
            if (m_downLoadTask.state == FileDownloadState.error)
            {
                // A failed task is removed from the manager and the row shows 0%.
                FileDownloadManager.Instance.DeleteDownload(m_downLoadTask);
                var pro = 0f;
                percent.text = string.Format("更新中...{0}%", pro);
                percentSld.value = pro;
            }
            else
            {
                //当前正在下载的任务
                if (m_downLoadTask.state == FileDownloadState.pause)
                {
                    // Progress is divided by 100 for the slider, so 45 sets the slider to 0.45
                    // while the text shows 45%.
                    percentSld.value = m_downLoadTask.progress / 100f;
                    percent.text = string.Format("更新中...{0}%", m_downLoadTask.progress);
                    removeAbleObj[0].SetActive(false);
                    removeAbleObj[1].SetActive(true);
                    // A paused task shows index 1, and isPause is true so the next button press
                    // resumes it.
                    isPause = true;
                }
                else
                {
                    percent.text = string.Format("更新中...{0}%", m_downLoadTask.progress);
                    percentSld.value = m_downLoadTask.progress / 100f;
                    removeAbleObj[0].SetActive(false);
                    removeAbleObj[1].SetActive(true);
                    // isPause is forced true so that OnPause takes its resume branch: it shows
                    // pauseBtn, calls ResumeDownload and flips isPause to false, and it also
                    // records a pause click statistic.
                    isPause = true;
                    OnPause();
                }
            }
        }
        else 
        {
            // With no task or a loaded one, only the text and slider are reset; removeAbleObj is
            // not changed here.
            var pro = 0f;
            percent.text = string.Format("更新中...{0}%", pro);
            percentSld.value = pro;
        }
    }

    //下载文件
    void OnDownLoad()
    {
        //用户行为数据统计
        #region
        Debug.Log("应用管理更新按钮点击 数据埋点");
        // The event is started before the payload is built and uploaded together with it
        // afterwards; the three click handlers differ only in buttonName.
        AppstoreButtonClickDataStatistic statistic = statisticBusiness.StartRecordStatisticEvent<AppstoreButtonClickDataStatistic, AppstoreButtonClickData>("VR_APPSTORE_BUTTON_CLICK");
        AppstorenativeParams appstorenativeParams = new AppstorenativeParams();
        appstorenativeParams.location = location;

        AppstoreExtra appstoreExtra = new AppstoreExtra();
        appstoreExtra.appId = m_data.appId.ToString();
        appstoreExtra.appName = m_data.name;
        appstoreExtra.version = m_data.version;
        appstoreExtra.pkgName = m_data.packageName;
        appstoreExtra.buttonName = "可更新";

        AppstoreButtonClickData appstore = new AppstoreButtonClickData();
        appstore.type = "VR_APPSTORE_BUTTON_CLICK";
        appstore.@params = appstorenativeParams;
        appstore.extra = appstoreExtra;

        statisticBusiness.UploadStatisticEvent<AppstoreButtonClickDataStatistic, AppstoreButtonClickData>(statistic, appstore);
        #endregion

        // Starts as an empty response and is replaced by the first parsed entry, which alone feeds
        // the address request below.
        AppStoreGetAppDetailByPackageIdResponse detalRes = new AppStoreGetAppDetailByPackageIdResponse();
        AppStoreGetAppDetailByPackageIdRequest request = new AppStoreGetAppDetailByPackageIdRequest();
        request.packageIds = new System.Collections.Generic.List<int>();
        // The details request carries only this row's packageId.
        request.packageIds.Add(m_data.packageId);
        HTTPController.Instance.GetAppDetailedInfo(request, jsonData =>
        {
            JsonData m_jsonData = jsonData;
            List<AppStoreGetAppDetailByPackageIdResponse> resGetListInfos = new List<AppStoreGetAppDetailByPackageIdResponse>();
            // Each field is read only if its key exists; missing numbers become 0 and missing
            // strings become empty.
            for (int i = 0; i < m_jsonData.Count; i++)
            {
                AppStoreGetAppDetailByPackageIdResponse newAppSrickListRequest = new AppStoreGetAppDetailByPackageIdResponse();
                newAppSrickListRequest.id = m_jsonData[i].Keys.Contains("id") ? (int)m_jsonData[i]["id"] : 0;
                newAppSrickListRequest.appId = m_jsonData[i].Keys.Contains("appId") ? (int)m_jsonData[i]["appId"] : 0;
                // apkSourceId must also be non-null and an int, otherwise it is 0.
                newAppSrickListRequest.apkSourceId = m_jsonData[i].Keys.Contains("apkSourceId") && m_jsonData[i]["apkSourceId"] != null && m_jsonData[i]["apkSourceId"].IsInt ? (int)m_jsonData[i]["apkSourceId"] : 0;
                newAppSrickListRequest.version = m_jsonData[i].Keys.Contains("version") && m_jsonData[i]["version"] != null ? (string)m_jsonData[i]["version"] : string.Empty;
                newAppSrickListRequest.createTime = m_jsonData[i].Keys.Contains("createTime") ? (long)m_jsonData[i]["createTime"] : 0;
                newAppSrickListRequest.printSize = m_jsonData[i].Keys.Contains("printSize") ? (string)m_jsonData[i]["printSize"] : string.Empty;
                newAppSrickListRequest.fileName = m_jsonData[i].Keys.Contains("fileName") ? (string)m_jsonData[i]["fileName"] : string.Empty;
                // The Keys check runs before the indexer, so a missing key leaves updateIntro unset.
                if (m_jsonData[i].Keys.Contains("updateIntro") && m_jsonData[i]["updateIntro"] != null)
                {
                    newAppSrickListRequest.updateIntro = m_jsonData[i].Keys.Contains("updateIntro") && m_jsonData[i]["updateIntro"].IsString ? (string)m_jsonData[i]["updateIntro"] : string.Empty;
                }

                newAppSrickListRequest.feeType = m_jsonData[i].Keys.Contains("feeType") ? (string)m_jsonData[i]["feeType"] : string.Empty;
                // A missing feeType is empty and fails this test, so price is read only for CHARGE
                // apps, must be a double, and is left unset for other fee types.
                if (newAppSrickListRequest.feeType.Equals("CHARGE"))
                {
                    newAppSrickListRequest.price = m_jsonData[i].Keys.Contains("price") && m_jsonData[i]["price"].IsDouble ? (double?)m_jsonData[i]["price"] : 0;
                }
                newAppSrickListRequest.downloadCount = m_jsonData[i].Keys.Contains("downloadCount") ? (int?)m_jsonData[i]["downloadCount"] : 0;
                newAppSrickListRequest.appDownloadCount = m_jsonData[i].Keys.Contains("appDownloadCount") ? (int?)m_jsonData[i]["appDownloadCount"] : 0;
                newAppSrickListRequest.introduction = m_jsonData[i].Keys.Contains("introduction") ? (string)m_jsonData[i]["introduction"] : string.Empty;
                newAppSrickListRequest.keyWords = m_jsonData[i].Keys.Contains("keyWords") ? (string)m_jsonData[i]["keyWords"] : string.Empty;
                newAppSrickListRequest.shortIntro = m_jsonData[i].Keys.Contains("shortIntro") ? (string)m_jsonData[i]["shortIntro"] : string.Empty;
                newAppSrickListRequest.icon = m_jsonData[i].Keys.Contains("icon") ? (string)m_jsonData[i]["icon"] : string.Empty;
                newAppSrickListRequest.screenShots = m_jsonData[i].Keys.Contains("screenShots") ? (string)m_jsonData[i]["screenShots"] : string.Empty;
                if (m_jsonData[i].Keys.Contains("video") && m_jsonData[i]["video"] != null)
                {
                    newAppSrickListRequest.video = m_jsonData[i].Keys.Contains("video") && m_jsonData[i]["video"].IsString ? (string)m_jsonData[i]["video"] : string.Empty;
                }
                newAppSrickListRequest.apkSourcePath = m_jsonData[i].Keys.Contains("apkSourcePath") ? (string)m_jsonData[i]["apkSourcePath"] : string.Empty;
                newAppSrickListRequest.name = m_jsonData[i].Keys.Contains("name") ? (string)m_jsonData[i]["name"] : string.Empty;
                newAppSrickListRequest.appProvider = m_jsonData[i].Keys.Contains("appProvider") ? (string)m_jsonData[i]["appProvider"] : string.Empty;
                newAppSrickListRequest.packageName = m_jsonData[i].Keys.Contains("packageName") && m_jsonData[i]["packageName"] != null ? (string)m_jsonData[i]["packageName"] : string.Empty;
                // versionCode is taken only when it is an int, otherwise 0.
                newAppSrickListRequest.versionCode = m_jsonData[i].Keys.Contains("versionCode") && m_jsonData[i]["versionCode"].IsInt ? (int?)m_jsonData[i]["versionCode"] : 0;
                resGetListInfos.Add(newAppSrickListRequest);
            }
            detalRes = resGetListInfos[0];

            // The address is requested with apkSourcePath from the details, and the success
            // callback's jsonDataAdress is turned into the download URL with ToString.
            HTTPController.Instance.AppStoreGetAppAddress(detalRes.apkSourcePath, jsonDataAdress =>
            {
                // Showing index 1 with pauseBtn visible and isPause false means the first press of
                // pause will pause.
                removeAbleObj[0].SetActive(false);
                removeAbleObj[1].SetActive(true);
                isPause = false;
                continueBtn.gameObject.SetActive(false);
                pauseBtn.gameObject.SetActive(true);
                string path = jsonDataAdress.ToString();
                Debug.LogError(string.Format("下载文件名：{0}", m_data.name));
                Debug.LogError("下载地址：" + path);

                //下载apk文件
                FileDownloadManager.Instance.DownloadApkFile(m_data.name, path);
                string localpath = Path.Combine(Application.persistentDataPath, m_data.name + ".apk");

                Debug.Log("安装包下载中...");
                List<FileDownloadTask> downloads = FileDownloadManager.Instance.GetApkDownloadFile();

                Debug.Log(string.Format("下载列表：", downloads));
                // If no task matches, m_downLoadTask stays null and the pause, progress and
                // completion handlers ignore this row.
                m_downLoadTask = downloads.Find(p => p.videoPath == localpath);

                if (m_downLoadTask != null)
                {
                    Debug.Log(m_downLoadTask.videoPath);
                }
                //赋值操作
                BusinessManager.Instance.GetBusiness<AppManagerBusiness>(BusinessName.AppManagerBusiness).currentOperApp = m_data;
            }, faile =>
            {
                Debug.Log("未登录，无法下载");
            });

        }, null);
    }

    void OnCancle()
    {
        #region 用户行为数据统计
        Debug.Log("应用管理更新按钮点击 数据埋点");
        AppstoreButtonClickDataStatistic statistic = statisticBusiness.StartRecordStatisticEvent<AppstoreButtonClickDataStatistic, AppstoreButtonClickData>("VR_APPSTORE_BUTTON_CLICK");
        AppstorenativeParams appstorenativeParams = new AppstorenativeParams();
        appstorenativeParams.location = location;

        AppstoreExtra appstoreExtra = new AppstoreExtra();
        appstoreExtra.appId = m_data.appId.ToString();
        appstoreExtra.appName = m_data.name;
        appstoreExtra.version = m_data.version;
        appstoreExtra.pkgName = m_data.packageName;
        appstoreExtra.buttonName = "取消";

        AppstoreButtonClickData appstore = new AppstoreButtonClickData();
        appstore.type = "VR_APPSTORE_BUTTON_CLICK";
        appstore.@params = appstorenativeParams;
        appstore.extra = appstoreExtra;

        statisticBusiness.UploadStatisticEvent<AppstoreButtonClickDataStatistic, AppstoreButtonClickData>(statistic, appstore);
        #endregion
        // The row returns to index 0 before the null check, so cancel resets the display even when
        // no task exists.
        removeAbleObj[0].SetActive(true);
        removeAbleObj[1].SetActive(false);

        if (m_downLoadTask == null)
            return;

        FileDownloadManager.Instance.DeleteDownload(m_downLoadTask);
    }

    void OnPause()
    {
        #region 用户行为数据统计
        Debug.Log("应用管理更新按钮点击 数据埋点");
        AppstoreButtonClickDataStatistic statistic = statisticBusiness.StartRecordStatisticEvent<AppstoreButtonClickDataStatistic, AppstoreButtonClickData>("VR_APPSTORE_BUTTON_CLICK");
        AppstorenativeParams appstorenativeParams = new AppstorenativeParams();
        appstorenativeParams.location = location;

        AppstoreExtra appstoreExtra = new AppstoreExtra();
        appstoreExtra.appId = m_data.appId.ToString();
        appstoreExtra.appName = m_data.name;
        appstoreExtra.version = m_data.version;
        appstoreExtra.pkgName = m_data.packageName;
        appstoreExtra.buttonName = "暂停";

        AppstoreButtonClickData appstore = new AppstoreButtonClickData();
        appstore.type = "VR_APPSTORE_BUTTON_CLICK";
        appstore.@params = appstorenativeParams;
        appstore.extra = appstoreExtra;

        statisticBusiness.UploadStatisticEvent<AppstoreButtonClickDataStatistic, AppstoreButtonClickData>(statistic, appstore);
        #endregion
        // The statistic is sent even when there is no task to pause or resume.
        if (m_downLoadTask == null)
            return;

        //暂停或继续下载
        if (isPause) //暂停中
        {
            continueBtn.gameObject.SetActive(false);
            pauseBtn.gameObject.SetActive(true);
            FileDownloadManager.Instance.ResumeDownload(m_downLoadTask);//继续下载
        }
        else //准备暂停
        {
            continueBtn.gameObject.SetActive(true);
            pauseBtn.gameObject.SetActive(false);
            FileDownloadManager.Instance.PauseDownload(m_downLoadTask);//暂停下载
        }

        // Flipped after the branch, so the flag describes the state just set: true after pausing,
        // false after resuming.
        isPause = !isPause;

    }

    void TaskProcessChangedEvent(FileDownloadTask data)
    {
        // The manager raises progress for every task, so each row compares references and ignores
        // the others.
        if (m_downLoadTask == null || m_downLoadTask != data)
            return;

        percent.text = string.Format("更新中...{0}%", data.progress);
        percentSld.value = data.progress / 100f;
    }

    void OnApkDownloadComplete(string apkPath)
    {
        Debug.LogError("APK下载完成 : " + apkPath);
        if (m_downLoadTask == null)
        {
            Debug.LogError("当前查询详情的APP不存在");
            return;
        }

        Debug.LogFormat("下载完成 路径 ：------- {0}", apkPath);
        // Only an APK whose path matches this task resets this row below.
        if (!m_downLoadTask.videoPath.Equals(apkPath))
        {
            return;
        }
        Debug.Log("下载安装完成");

        //取消按钮
        if (removeAbleObj[0] != null && removeAbleObj[1] != null)
        {
            removeAbleObj[0].SetActive(true);
            removeAbleObj[1].SetActive(false);
        }


    }

    private void OnDestroy()
    {
        // Unsubscribing here stops the manager from calling back into a destroyed row.
        FileDownloadManager.Instance.TaskProcessChangedEvent -= TaskProcessChangedEvent;
        FileDownloadManager.Instance.OnApkDownloadComplete -= OnApkDownloadComplete;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // Pointer up shows the highlight again; only pointer exit hides it.
        hightLightImg.gameObject.SetActive(true);
    }
}
