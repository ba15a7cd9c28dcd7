/*
 * Runs the app store detail page for one app. It requests the app's details and renders its name,
 * screenshots, description, categories and related apps. It also shows purchase, download, update
 * or open controls to match the fee type, the local install state and any running download task.
 * Events from the app store business, the settings business and FileDownloadManager are attached
 * in OnWindowShow and removed in OnWindowHide; SetData receives the detail response, and most
 * other events re-run SetData with the cached CurShowAppResponse. Three state machines, built from
 * enum-to-state tables and ticked in Update, own the purchase, download and response panels, while
 * every click goes to OnButtonClick and is dispatched on the GameObject's name. A download is
 * tracked by the task whose path is persistentDataPath plus the app name plus ".apk"; that task is
 * kept in Data so that events for other tasks are ignored.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using cool.jalrenor.vrplayer.Jalrizo.Network.GetReqTest;

/// <summary>
/// Every handler attached in OnWindowShow has a matching removal in OnWindowHide. If a subscription
/// is added in one without the other, it is attached again on each show and then fires several
/// times for one event.
/// </summary>
public class DetailsWindow : WindowBase
{
    /// <summary>
    /// Sent as pageID in the page-enter statistic and as location in every button-click statistic
    /// that OnButtonClick builds.
    /// </summary>
    private const string AppStorePageId = "acdc77ae30ec4f32b2fae03414cc8fb2";
    /// <summary>
    /// Event type of the statistic that SetData uploads on every call. Refreshes caused by focus,
    /// install broadcasts, Wi-Fi reconnects, local-app updates or download failures therefore send
    /// it again.
    /// </summary>
    private const string PageEnterEventType = "JUMP_INNER_NEW_PAGE";
    /// <summary>
    /// Event type shared by all button-click statistics; only the buttonName in the extra payload
    /// tells the buttons apart.
    /// </summary>
    private const string ButtonClickEventType = "VR_APPSTORE_BUTTON_CLICK";

    /// <summary>
    /// 推荐星数
    /// </summary>
    [Tooltip("推荐星数")]
    public GameObject[] RecommendStarts = new GameObject[5];

    /// <summary>
    /// 左边推荐预设
    /// </summary>
    [Tooltip("左边推荐预设")]
    public GameObject RecommendPerfab;
    /// <summary>
    /// Container for related-app items; RefreshRelatedData empties it before filling it again.
    /// </summary>
    public Transform RecommendParent;

    /// <summary>
    /// 中间介绍图片预设
    /// </summary>
    [Tooltip("中间大图预设")]
    public GameObject AppStoreDetailRawImagePerfab;
    /// <summary>
    /// Horizontal strip with one cell per screenshot. ShowAppResponseOthers sets its width and
    /// resets its anchored x, and the LastRaw and NextRaw clicks shift it by one cell.
    /// </summary>
    public RectTransform AppStoreDetailRawImageParent;
    /// <summary>
    /// Supplies cellSize.x and spacing.x for sizing the strip. It is taken from
    /// AppStoreDetailRawImageParent in Awake, so that object must carry a GridLayoutGroup.
    /// </summary>
    private GridLayoutGroup AppStoreDetailRawImageParentGrid;

    /// <summary>
    /// 右边类型预设
    /// </summary>
    [Tooltip("右边类型预设")]
    public GameObject AppStoreTypeItem;
    /// <summary>
    /// Parent for the category tags that ShowSubType creates; it is cleared at the start of each
    /// ShowAppResponseOthers.
    /// </summary>
    public Transform AppTypeItemContainer;

    /// <summary>
    /// The store window, found by PageID on the first show. Its business object supplies most
    /// events, the local-install table and the statistics upload used throughout this class.
    /// </summary>
    private AppStoreWindow appWindow;

    /// <summary>
    /// 中间介绍图片
    /// </summary>
    [Tooltip("中间介绍图片")]
    public RawImage DetailRaw;

    /// <summary>
    /// 上个中间介绍图片
    /// </summary>
    [Tooltip("上个中间介绍图片")]
    public GameObject LastRaw;

    /// <summary>
    /// 下一个个中间介绍图片
    /// </summary>
    [Tooltip("下一个个中间介绍图片")]
    public GameObject NextRaw;

    /// <summary>
    /// 中间介绍图片页数
    /// </summary>
    [Tooltip("中间介绍图片页数")]
    public Text PageText;

    /// <summary>
    /// App名字
    /// </summary>
    [Tooltip("App名字")]
    public Text AppName;

    /// <summary>
    /// 下载人数
    /// </summary>
    [Tooltip("下载人数")]
    public Text DownloadNum;

    /// <summary>
    /// 描述(可分2页)
    /// </summary>
    [Tooltip("描述(可分2页)")]
    public Text Dec1;

    /// <summary>
    /// 展开/收起附加页面按钮
    /// </summary>
    [Tooltip("展开/收起附加页面按钮")]
    public GameObject ShowMoreDecButton;
    /// <summary>
    /// Collapse button, visible only while the additional description page is open. No path in this
    /// class shows it at the same time as ShowMoreDecButton.
    /// </summary>
    [Tooltip("展开/收起附加页面按钮")]
    public GameObject CloseShowMoreDecButton;

    /// <summary>
    /// 发行日期
    /// </summary>
    [Tooltip("发行日期")]
    public Text IssuingDateText;

    /// <summary>
    /// 版本号
    /// </summary>
    [Tooltip("版本号")]
    public Text VersionsText;

    /// <summary>
    /// 发行商
    /// </summary>
    [Tooltip("发行商")]
    public Text DevelopersText;

    /// <summary>
    /// 免费文字
    /// </summary>
    [Tooltip("免费文字")]
    public Text FreePrice;

    /// <summary>
    /// 售卖价格
    /// </summary>
    [Tooltip("售卖价格")]
    public Text OnSalePrice;

    /// <summary>
    /// 更新按钮文字
    /// </summary>
    [Tooltip("更新按钮文字")]
    public Text UpdateButtonText;

    /// <summary>
    /// 状态(售卖中/免费下载/下载中/下载完成可打开/可更新状态/更新中)
    /// </summary>
    [Tooltip("状态(售卖中/免费下载/下载中/下载完成可打开/可更新状态/更新中)")]
    public GameObject[] State = new GameObject[6];

    /// <summary>
    /// Found by name in Awake; a click opens the app manager page.
    /// </summary>
    private GameObject AppmangerButton;

    /// <summary>
    /// 暂停下载
    /// </summary>
    [Tooltip("暂停下载")]
    public GameObject PausDownloadingButton;

    /// <summary>
    /// 继续下载
    /// </summary>
    [Tooltip("继续下载")]
    public GameObject ContinueDownloadingButton;

    /// <summary>
    /// 当前下载状态文字描述
    /// </summary>
    [Tooltip("当前下载状态文字描述")]
    public Text DownStateText;

    /// <summary>
    /// 当前更新下载状态文字描述
    /// </summary>
    [Tooltip("当前更新下载状态文字描述")]
    public Text UpdateDownStateText;

    /// <summary>
    /// 当前下载量
    /// </summary>
    [Tooltip("当前下载量")]
    public Text CurDownloadMb;

    /// <summary>
    /// App总大小
    /// </summary>
    [Tooltip("APP总大小")]
    public Text TotalNeedDownloadMb;

    /// <summary>
    /// 下载进度条
    /// </summary>
    [Tooltip("下载进度条")]
    public Image DownProgress;

    /// <summary>
    /// 下载完成可打开
    /// </summary>
    [Tooltip("下载完成可打开")]
    public GameObject CanOpenButton;

    /// <summary>
    /// Found inside State[5] in Awake rather than set in the Inspector, so State[5] must contain a
    /// child with this exact name.
    /// </summary>
    [HideInInspector]
    public GameObject PausUpdateDownloadingButton;
    /// <summary>
    /// Found inside State[4]. A click resumes the task and moves the download machine back to
    /// updating.
    /// </summary>
    [HideInInspector]
    public GameObject ContinueUpdateDownloadingButton;
    /// <summary>
    /// These three are found under State[5] in Awake. They hold the update progress that
    /// TaskProcessChangedEvent writes while State[5] is active.
    /// </summary>
    private Text CurUpdateDownloadMb;
    private Text TotalUpdateNeedDownloadMb;
    private Image UpdateDownProgress;

    /// <summary>
    /// 更新按钮
    /// </summary>
    [Tooltip("更新按钮")]
    public GameObject UpdateButton;

    /// <summary>
    /// 打开按钮
    /// </summary>
    [Tooltip("打开按钮")]
    public GameObject OpenButton;

    /// <summary>
    /// 附加描述页面
    /// </summary>
    [Tooltip("附加描述页面")]
    public GameObject AdditionMoreDec;

    /// <summary>
    /// 附加描述页面滚动条控件
    /// </summary>
    [Tooltip("附加描述页面滚动条控件")]
    public ScrollRect ScrollViewComponent;

    /// <summary>
    /// 附加描述页面Content
    /// </summary>
    [Tooltip("附加描述页面Content")]
    public RectTransform Content;

    /// <summary>
    /// 附加描述页面文字
    /// </summary>
    [Tooltip("附加描述页面文字")]
    public Text AdditionMoreDecText;
    private RectTransform AdditionMoreDecContent; //内容
    private Scrollbar AdditionMoreDecContentScrollbarVertical; //附加页面描述滚动条控件
    /// <summary>
    /// Holds the trimmed introduction. SetDec slices it a frame later, so its text must not change
    /// between SetData and that coroutine.
    /// </summary>
    private StringBuilder stringbuild;
    /// <summary>
    /// Visible prefix of the introduction after SetDec splits it; it stays empty when the whole
    /// text fits in Dec1.
    /// </summary>
    private string DecLeft;
    /// <summary>
    /// Remainder of the introduction that did not fit; it is shown in the additional description
    /// page.
    /// </summary>
    private string DecRight;

    /// <summary>
    /// 附加描述上翻按钮
    /// </summary>
    [Tooltip("附加描述上翻按钮")]
    public GameObject UpfloowButton;

    /// <summary>
    /// 附加描述下翻按钮
    /// </summary>
    [Tooltip("附加描述下翻按钮")]
    public GameObject DownfloowButton;

    /// <summary>
    /// Found by name in Awake. The back key registered in OnWindowShow also sends its clicks here.
    /// </summary>
    private GameObject ExitButton;
    /// <summary>
    /// Shown only when the store window's current category holds at least four apps. Each click
    /// rotates the three related apps on display.
    /// </summary>
    private GameObject RefreshRelatedDataButton;

    /// <summary>
    /// The list entry the page was opened for. Its name keeps the app itself out of the related
    /// list, and its subType supplies the category tags. It is cleared on exit and when a related
    /// app is clicked.
    /// </summary>
    private Record CurAppRecord;
    private AppStoreBusiness appStoreBusiness;
    /// <summary>
    /// Returns the detail on display, or null before a response arrives, after an empty response,
    /// or after ExitButton clears it.
    /// </summary>
    public AppStoreGetAppDetailByPackageIdResponse GetCurShowAppResponse()
    {
        return CurShowAppResponse;
    }
    /// <summary>
    /// The rendered detail. It is kept across hide and show so that OnWindowShow and the refresh
    /// handlers can run SetData with it again.
    /// </summary>
    private AppStoreGetAppDetailByPackageIdResponse CurShowAppResponse;
    /// <summary>
    /// The download task for the current app, found by its apk path. TaskStateChangedEvent and
    /// TaskProcessChangedEvent ignore every task that is not this same reference.
    /// </summary>
    private FileDownloadTask Data;
    /// <summary>
    /// The task that OnWifiChange paused when the connection dropped. It is resumed on reconnect,
    /// or paused and deleted when the page is exited.
    /// </summary>
    private FileDownloadTask pauseData;

    /// <summary>
    /// Drives the purchase-side panels chosen from feeType. SetData resets it to none before it
    /// picks a state.
    /// </summary>
    private AppShowUIStateMachine appShowUIStateMachine;
    /// <summary>
    /// Drives the download and install panels, set from the local install state and the download
    /// task's state.
    /// </summary>
    private AppDownUIStateMachine appDownUIStateMachine;
    /// <summary>
    /// Drives the response panels. Within this class only SetData changes it, and only to none.
    /// </summary>
    private AppResponseUIStateMachine appResponseUIStateMachine;

    private Scrollbar AppStoreDetailRawImageScrollbar; //滚动条控件
    /// <summary>
    /// Set to CurShowAppResponse.id whenever a download or an update download starts; it stays -1
    /// until then.
    /// </summary>
    [HideInInspector]
    public int updateVersionCode = -1;

    /// <summary>
    /// Finds child objects by name through UiTools, so these hierarchy names are part of the
    /// contract. Every object listed here reports clicks to OnButtonClick, which also switches on
    /// those same names.
    /// </summary>
    private void Awake()
    {
        ExitButton = UiTools.getTransformRecursively(transform, "ExitButton").gameObject;
        AppmangerButton = UiTools.getTransformRecursively(transform, "AppmangerButton").gameObject;
        RefreshRelatedDataButton = UiTools.getTransformRecursively(transform, "RefreshRelatedDataButton").gameObject;
        AppStoreDetailRawImageScrollbar = UiTools.GetComponentFromChildren<Scrollbar>(transform, "AppStoreDetailRawImageScrollbar");
        AppStoreDetailRawImageParentGrid = AppStoreDetailRawImageParent.GetComponent<GridLayoutGroup>();

        // State needs at least six filled entries before Awake runs, because indices 4 and 5 are
        // searched here.
        PausUpdateDownloadingButton = UiTools.getTransformRecursively(State[5].transform, "PausUpdateDownloadingButton").gameObject;
        ContinueUpdateDownloadingButton = UiTools.getTransformRecursively(State[4].transform, "ContinueUpdateDownloadingButton").gameObject;
        CurUpdateDownloadMb = UiTools.GetComponentFromChildren<Text>(State[5].transform, "CurUpdateDownloadMb");
        TotalUpdateNeedDownloadMb = UiTools.GetComponentFromChildren<Text>(State[5].transform, "TotalUpdateNeedDownloadMb");
        UpdateDownProgress = UiTools.GetComponentFromChildren<Image>(State[5].transform, "UpdateDownProgress");

        AdditionMoreDecContent = UiTools.GetComponentFromChildren<RectTransform>(AdditionMoreDec.transform, "AdditionMoreDecContent");
        AdditionMoreDecContentScrollbarVertical = UiTools.GetComponentFromChildren<Scrollbar>(AdditionMoreDec.transform, "AdditionMoreDecContentScrollbarVertical");

        // All click sources share one handler. Related-app items created later are registered the
        // same way in RefreshRelatedData.
        OnPointerClickEvent.Get(AppmangerButton).onPointerClick = OnButtonClick;
        OnPointerClickEvent.Get(PausUpdateDownloadingButton).onPointerClick = OnButtonClick;
        OnPointerClickEvent.Get(ContinueUpdateDownloadingButton).onPointerClick = OnButtonClick;
        OnPointerClickEvent.Get(ShowMoreDecButton).onPointerClick = OnButtonClick;
        OnPointerClickEvent.Get(CloseShowMoreDecButton).onPointerClick = OnButtonClick;
        OnPointerClickEvent.Get(LastRaw).onPointerClick = OnButtonClick;
        OnPointerClickEvent.Get(NextRaw).onPointerClick = OnButtonClick;
        OnPointerClickEvent.Get(ExitButton).onPointerClick = OnButtonClick;
        OnPointerClickEvent.Get(RefreshRelatedDataButton).onPointerClick = OnButtonClick;
        // State[0] and State[1] act only if their GameObject names match a case in OnButtonClick,
        // such as OnSale, SaledDown or FreeDown.
        OnPointerClickEvent.Get(State[0]).onPointerClick = OnButtonClick; //售卖
        OnPointerClickEvent.Get(State[1]).onPointerClick = OnButtonClick; //免费下载
        OnPointerClickEvent.Get(PausDownloadingButton).onPointerClick = OnButtonClick;
        OnPointerClickEvent.Get(ContinueDownloadingButton).onPointerClick = OnButtonClick;
        OnPointerClickEvent.Get(CanOpenButton).onPointerClick = OnButtonClick;
        OnPointerClickEvent.Get(OpenButton).onPointerClick = OnButtonClick;
        OnPointerClickEvent.Get(UpdateButton).onPointerClick = OnButtonClick;
        OnPointerClickEvent.Get(DownfloowButton).onPointerClick = OnButtonClick;
        OnPointerClickEvent.Get(UpfloowButton).onPointerClick = OnButtonClick;

    }

    /// <summary>
    /// The page of the additional description now in view, starting at 1. SetAdditionMoreDecContent
    /// resets it, and the down and up arrow clicks move it by one.
    /// </summary>
    int curFloowStep = 1;
    /// <summary>
    /// Reused candidate list for related apps; it is cleared at the start of every refresh.
    /// </summary>
    List<Record> refreshTypeApps = new List<Record>();
    /// <summary>
    /// Rebuilds the related-app column from the store window's current category list, leaving out
    /// the app on display and every app already installed. With more than three candidates it shows
    /// a window of three that starts at appStoreBusiness.endRelatedNum and wraps round. It stores
    /// the end index back, so the next refresh continues from there. With three or fewer candidates
    /// it shows all of them.
    /// </summary>
    private void RefreshRelatedData()
    {
        refreshTypeApps.Clear();
        UiTools.CleanChild(RecommendParent);
        // With no record there is nothing to exclude against, so the column stays empty.
        if (CurAppRecord == null) return;
        if (appWindow.curTypeApps.Count > 0)
        {
            //筛选不是当前APP以及已安装的
            for (int n = 0; n < appWindow.curTypeApps.Count; n++)
            {
                // Both exclusions match by app name: the current record's name, and the keys of
                // LocalAppDic.
                if (!appWindow.curTypeApps[n].name.Equals(CurAppRecord.name) && !appWindow.GetAppStoreBusiness().LocalAppDic.ContainsKey(appWindow.curTypeApps[n].name))
                {
                    refreshTypeApps.Add(appWindow.curTypeApps[n]);
                }
            }

            if (refreshTypeApps.Count > 3)
            {
                // A stored index that is no longer below the candidate count, for example after
                // the list shrank, restarts at 0.
                int showNum = appStoreBusiness.endRelatedNum < refreshTypeApps.Count ? appStoreBusiness.endRelatedNum : 0;
                // With five candidates and endRelatedNum 4, the loop shows entries 4, 0 and 1 and
                // leaves endRelatedNum at 2.
                for (int i = 0; i < 3; i++)
                {
                    GameObject typeItem = GameObject.Instantiate(RecommendPerfab, RecommendParent);
                    // The name carries the appId after an underscore. OnButtonClick's default case
                    // splits on '_' and parses that part, so the prefix must stay equal to the
                    // class name and the id must be a whole number.
                    typeItem.name = string.Format("AppStoreRelatedDataItem_{0}", refreshTypeApps[showNum].appId);
                    UiTools.InitGameObject(RecommendParent.gameObject, typeItem);
                    AppStoreRelatedDataItem item = typeItem.GetComponent<AppStoreRelatedDataItem>();
                    item.needChangeName = false;
                    item.SetData(refreshTypeApps[showNum]);
                    OnPointerClickEvent.Get(typeItem).onPointerClick = OnButtonClick;
                    showNum++;
                    if (showNum == refreshTypeApps.Count)
                    {
                        showNum = 0;
                    }
                    appStoreBusiness.endRelatedNum = showNum;
                }
            }
            else
            {
                for (int i = 0; i < refreshTypeApps.Count; i++)
                {
                    GameObject typeItem = GameObject.Instantiate(RecommendPerfab, RecommendParent);
                    typeItem.name = string.Format("AppStoreRelatedDataItem_{0}", refreshTypeApps[i].appId);
                    UiTools.InitGameObject(RecommendParent.gameObject, typeItem);
                    AppStoreRelatedDataItem item = typeItem.GetComponent<AppStoreRelatedDataItem>();
                    item.needChangeName = false;
                    item.SetData(refreshTypeApps[i]);
                    OnPointerClickEvent.Get(typeItem).onPointerClick = OnButtonClick;
                }
            }

            // Counts the unfiltered category list, not the candidates. When that list is empty
            // this line is skipped, and the button keeps the visibility it had before.
            RefreshRelatedDataButton.SetActive(appWindow.curTypeApps.Count >= 4 ? true : false);
        }
    }

    /// <summary>
    /// 请求详情
    /// </summary>
    private void GetAppDetail(Record data)
    {
        // Stored before the request so that the related list and category tags can read it when
        // the response is rendered.
        CurAppRecord = data;

        // Only one package id is sent, and SetData reads only the first entry of the response
        // list.
        AppStoreGetAppDetailByPackageIdRequest request = new AppStoreGetAppDetailByPackageIdRequest();
        request.packageIds = new List<int>() { data.packageId };

        // The reply goes to the business's GetAppDetailedInfoCallBack. SetData is attached to the
        // business's GetAppDetailByPackageIdResponse event in OnWindowShow.
        HTTPController.Instance.GetAppDetailedInfo(request, appWindow.GetAppStoreBusiness().GetAppDetailedInfoCallBack);
    }

    /// <summary>
    /// 展示
    /// </summary>
    private void SetData(List<AppStoreGetAppDetailByPackageIdResponse> listResponse)
    {
        // Cleared first, so an empty list or a null first entry leaves no current app and returns
        // before anything is redrawn.
        CurShowAppResponse = null;
        if (listResponse.Count > 0)
        {
            if (listResponse[0] != null)
            {
                CurShowAppResponse = listResponse[0];
            }
        }
        //判断详情是否为空
        if (CurShowAppResponse == null)
        {
            return;
        }

        //补一条详情埋点
        Debug.Log("进入应用详情页 数据埋点");
        // A page-enter statistic is built and uploaded on every SetData call, including the
        // refresh paths that pass the cached response back in.
        AppstoreInfoStatistic IctdataStatistic = appWindow.GetAppStoreBusiness().statisticBusiness.
            StartRecordStatisticEvent<AppstoreInfoStatistic, AppstoreInfoStatisticData>(PageEnterEventType);
        AppstorenativeParams appstorenativeParams = new AppstorenativeParams()
        {
            location = PageID.APP_STORE.ToString(),
            pageID = AppStorePageId
        };

        AppstoreExtra appstoreExtra = new AppstoreExtra()
        {
            appId = CurShowAppResponse.appId.ToString(),
            appName = CurShowAppResponse.name,
            version = CurShowAppResponse.version,
            pkgName = CurShowAppResponse.packageName,
        };

        AppstoreInfoStatisticData appstoreInfoStatisticData = new AppstoreInfoStatisticData()
        {
            type = PageEnterEventType,
            @params = appstorenativeParams,
            extra = appstoreExtra
        };
        appWindow.GetAppStoreBusiness().statisticBusiness.
        UploadStatisticEvent<AppstoreInfoStatistic, AppstoreInfoStatisticData>(IctdataStatistic, appstoreInfoStatisticData);


        // Download tasks are matched by this path, built from the app name. SaledDown, FreeDown,
        // GetDownloadUrl, OnApkDownloadComplete and OnWifiChange all build it the same way.
        string localpath = Path.Combine(Application.persistentDataPath, CurShowAppResponse.name + ".apk");
        Debug.Log("QRX 详情页显示查找当前安装包路径： " + localpath);
        List<FileDownloadTask> apks = FileDownloadManager.Instance.GetApkDownloadFile();
        // Find returns null when no task has this path, and the branches below test for that.
        Data = apks.Find(p => p.videoPath == localpath);
        RefreshRelatedData();
        // All three machines go back to none, so the states chosen below start from a known point
        // instead of from the previous app's panels.
        ChangeAppShowUIState(AppShowUIStateEnum.none);
        ChangeAppDownUIState(AppDownUIStateEnum.none);
        ChangeAppResponseUIState(AppResponseUIStateEnum.none);
        #region "售卖"
        // Picks the purchase panel from feeType. CHARGE with a positive price shows the on-sale
        // panel; CHARGE with a null or zero price shows the limited panel. An unknown value is
        // only logged, and the panel stays at none.
        switch (CurShowAppResponse.feeType)
        {
            case "FREE":
                appShowUIStateMachine.ChangeState(AppShowUIStateEnum.free);//免费下载
                break;
            case "VIP":
                appShowUIStateMachine.ChangeState(AppShowUIStateEnum.vip);
                break;
            case "CHARGE":
                if (CurShowAppResponse.price != null && CurShowAppResponse.price > 0)
                {
                    appShowUIStateMachine.ChangeState(AppShowUIStateEnum.onsale);//售卖
                }
                else
                {
                    appShowUIStateMachine.ChangeState(AppShowUIStateEnum.limited);
                }
                break;
            default:
                Debug.Log("QRX 未知feeType ===> " + CurShowAppResponse.feeType);
                break;
        }
        #endregion
        #region "本地是否安装"

        // Must run after the feeType switch: for an installed app it replaces the purchase panel
        // with close, and it sets the download panel to installed, needupdate or uninstalled.
        bool existLocal = CheckLocalAppInfo();

        // An existing task overrides part of that choice. The purchase panel closes first, and
        // then the task's state picks the download panel.
        if (Data != null)
        {
            Debug.Log("已有下载任务,根据状态显示");
            appShowUIStateMachine.ChangeState(AppShowUIStateEnum.close);
            switch (Data.state)
            {
                // A paused task appears as a paused update when the app is installed, and as a
                // paused first download otherwise.
                case FileDownloadState.pause:
                    if (!existLocal)
                    {
                        Debug.Log("已有下载任务，状态暂停下载");
                        appDownUIStateMachine.ChangeState(AppDownUIStateEnum.downloadingPause);
                    }
                    else
                    {
                        Debug.Log("已有下载任务，状态更新暂停下载");
                        appDownUIStateMachine.ChangeState(AppDownUIStateEnum.updatingPause);
                    }
                    // Called directly so that the bar and sizes show the task's current progress
                    // at once instead of waiting for the next progress event.
                    TaskProcessChangedEvent(Data);
                    break;
                // tobeload and loading are treated alike. Both status labels start at the
                // preparing text until TaskProcessChangedEvent sees progress above 0.
                case FileDownloadState.tobeload:
                case FileDownloadState.loading:
                    DownStateText.text = "准备下载";
                    UpdateDownStateText.text = "准备下载";

                    if (!existLocal)
                    {
                        Debug.Log("已有下载任务，未安装状态下载中");
                        appDownUIStateMachine.ChangeState(AppDownUIStateEnum.downloading);
                    }
                    else
                    {
                        Debug.Log("已有下载任务，已安装状态下载中");
                        appDownUIStateMachine.ChangeState(AppDownUIStateEnum.updating);
                    }

                    TaskProcessChangedEvent(Data);
                    break;
                // A finished download keeps the download panel that CheckLocalAppInfo chose. The
                // purchase panel reopens only when the app is not installed, except for VIP, which
                // reopens either way.
                case FileDownloadState.loaded:
                    Debug.Log("已有下载任务，状态下载完成");
                    switch (CurShowAppResponse.feeType)
                    {
                        case "FREE":
                            if (!existLocal)
                            {
                                appShowUIStateMachine.ChangeState(AppShowUIStateEnum.free);//免费下载
                            }
                            Debug.Log("未安装免费下载打开=====================");
                            break;
                        case "VIP":
                            appShowUIStateMachine.ChangeState(AppShowUIStateEnum.vip);
                            break;
                        case "CHARGE":
                            if (!existLocal)
                            {
                                if (CurShowAppResponse.price != null && CurShowAppResponse.price > 0)
                                {
                                    appShowUIStateMachine.ChangeState(AppShowUIStateEnum.onsale);//售卖
                                }
                                else
                                {
                                    appShowUIStateMachine.ChangeState(AppShowUIStateEnum.limited);//限时免费
                                }
                            }
                            break;
                        default:
                            Debug.Log("其他FeeType类型： " + CurShowAppResponse.feeType);
                            break;
                    }
                    break;
                // A deleted or failed task is removed from the manager, and the purchase panel for
                // the fee type returns. LIMITEDFREE is treated as FREE only in this branch.
                case FileDownloadState.deleted:
                case FileDownloadState.error:
                    Debug.Log("QRX app下载任务出错： " + Data.name);

                    FileDownloadManager.Instance.DeleteDownload(Data);
                    switch (CurShowAppResponse.feeType)
                    {
                        case "FREE":
                        case "LIMITEDFREE":
                            appShowUIStateMachine.ChangeState(AppShowUIStateEnum.free);//免费下载
                            Debug.Log("免费下载打开=====================");
                            break;
                        case "VIP":
                            appShowUIStateMachine.ChangeState(AppShowUIStateEnum.vip);
                            break;
                        case "CHARGE":
                            if (CurShowAppResponse.price != null && CurShowAppResponse.price > 0)
                            {
                                appShowUIStateMachine.ChangeState(AppShowUIStateEnum.onsale);//售卖
                            }
                            else
                            {
                                appShowUIStateMachine.ChangeState(AppShowUIStateEnum.limited);
                            }
                            break;
                        default:
                            Debug.Log("其他FeeType类型： " + CurShowAppResponse.feeType);
                            break;
                    }

                    break;
            }
        }
        #endregion

        CheckResponse();
        // Runs last because it reads CurShowAppResponse and CurAppRecord, both set by the time
        // this point is reached.
        ShowAppResponseOthers();
    }

    /// <summary>
    /// Fills the content of the page from CurShowAppResponse: name, provider, screenshot strip,
    /// split introduction, release date, version and category tags. It needs CurAppRecord, because
    /// the tags come from its subType.
    /// </summary>
    private void ShowAppResponseOthers()
    {
        // The builder is reused; setting Length to 0 empties it without a new allocation.
        if (stringbuild == null) stringbuild = new StringBuilder();
        stringbuild.Length = 0;

        //清空类型item
        UiTools.CleanChild(AppTypeItemContainer);
        AdditionMoreDec.SetActive(false);
        //设置名字
        AppName.text = CurShowAppResponse.name;
        //设置下载人数
        int appdownloadcount = CurShowAppResponse.appDownloadCount == null ? 0 : (int)CurShowAppResponse.appDownloadCount;
        Debug.LogFormat("该APP下载人数为： {0}", appdownloadcount);
        DownloadNum.gameObject.SetActive(false);//人次 暂时先隐藏
        DownloadNum.text = CurShowAppResponse.appDownloadCount.ToString();
        //显示开发商
        DevelopersText.text = CurShowAppResponse.appProvider;
        //显示中间介绍图片

        string[] screenShots = CurShowAppResponse.screenShots.Split(',');

        // Split on ',' always returns at least one element, so an empty screenshots string still
        // creates one cell, for the single empty entry.
        UiTools.CleanChild(AppStoreDetailRawImageParent);
        for (int i = 0; i < screenShots.Length; i++)
        {
            GameObject CLONE_UP = GameObject.Instantiate(AppStoreDetailRawImagePerfab, AppStoreDetailRawImageParent);
            UiTools.InitGameObject(AppStoreDetailRawImageParent.gameObject, CLONE_UP);
            AppStoreDetailRawImage item = CLONE_UP.GetComponent<AppStoreDetailRawImage>();
            item.SetData(screenShots[i]);

        }
        // Strip width is cell plus spacing for each screenshot. For cellSize.x 800, spacing 20 and
        // three screenshots it is 2460, so each arrow step of width divided by count moves exactly
        // 820, one cell.
        float width = AppStoreDetailRawImageParentGrid.cellSize.x * screenShots.Length + AppStoreDetailRawImageParentGrid.spacing.x * screenShots.Length;
        AppStoreDetailRawImageParent.sizeDelta = new Vector2(width, AppStoreDetailRawImageParent.sizeDelta.y);
        // Returns the strip to the first screenshot, to match CurAppStoreDetailRawImageStep being
        // set to 1 below.
        AppStoreDetailRawImageParent.anchoredPosition = Vector2.zero;

        LastRaw.SetActive(false);
        NextRaw.SetActive(false);
        // One step per screenshot. The next arrow appears only for more than one, and the previous
        // arrow stays hidden on the first.
        AppStoreDetailRawImageScrollbarNumberOfSteps = screenShots.Length;
        if (AppStoreDetailRawImageScrollbarNumberOfSteps > 1) NextRaw.SetActive(true);
        CurAppStoreDetailRawImageStep = 1;

        int starLevel = 5;
        for (int j = 0; j < RecommendStarts.Length; j++)
        {
            if (j > starLevel)
            {
                RecommendStarts[j].SetActive(true);
            }
            else RecommendStarts[j].SetActive(false);
        }

        // Trimmed before measuring, so leading and trailing whitespace does not count in SetDec's
        // comparison of visible characters with total length.
        stringbuild.Append(CurShowAppResponse.introduction.Trim());

        // The split parts are cleared and every expand and scroll control is hidden here. SetDec
        // shows the expand button again only if the text overflows.
        DecLeft = string.Empty;
        DecRight = string.Empty;
        AdditionMoreDec.SetActive(false);
        UpfloowButton.SetActive(false);
        DownfloowButton.SetActive(false);

        Dec1.text = stringbuild.ToString();
        ShowMoreDecButton.SetActive(false);
        CloseShowMoreDecButton.SetActive(false);
        // Started after Dec1 holds the full text, so the text generator can measure how much of it
        // fits by the end of this frame.
        StartCoroutine(SetDec());

        //显示发行日期
        IssuingDateText.text = UiTools.StampToDateTime(CurShowAppResponse.createTime.ToString());
        //显示版本号
        VersionsText.text = CurShowAppResponse.version;
        //显示发行商
        DevelopersText.text = CurShowAppResponse.appProvider;
        //显示类型
        ShowSubType(CurAppRecord.subType);
    }

    /// <summary>
    /// Creates one tag per comma-separated category name, all with the same subtype id from
    /// appWindow.GetSubtypeId(). It adds up the width of each tag's itemImage and destroys the tag
    /// that brings the total to 376 or more, then stops. For tags 120 wide, three are kept at 360
    /// and the fourth, reaching 480, is removed.
    /// </summary>
    private void ShowSubType(string subType)
    {
        // subType must not be null, since Split is called on it. An empty string gives one tag
        // with an empty name.
        string[] subTypes = subType.Split(',');
        float itemImageNameHight = 0; //外框宽度
        float itemImageMaxHight = 376; //外框最大宽度
        for (int i = 0; i < subTypes.Length; i++)
        {
            GameObject typeItem = GameObject.Instantiate(AppStoreTypeItem, AppTypeItemContainer);
            AppStoreCategoryItem item = typeItem.GetComponent<AppStoreCategoryItem>();
            item.itemNameText.text = subTypes[i];
            AppSotreLevelTwoPageData data = new AppSotreLevelTwoPageData();
            data.needBg = true;
            data.name = subTypes[i];
            data.subtypeId = appWindow.GetSubtypeId();
            item.SetData(data);
            // The width read is the sizeDelta.x of the item just created, and it adds to the
            // running total before the limit check.
            itemImageNameHight += item.itemImage.rectTransform.sizeDelta.x;
            if (itemImageNameHight >= itemImageMaxHight)
            {
                Object.Destroy(typeItem);
                return;
            }
        }
    }

    /// <summary>
    /// Waits for the end of the frame so Dec1's cachedTextGenerator has processed the full text. If
    /// fewer characters are visible than the text holds, Dec1 keeps the visible prefix and the rest
    /// moves to the additional page. For 500 characters of which 320 fit, DecLeft holds characters
    /// 0 to 319 and DecRight the other 180.
    /// </summary>
    private IEnumerator SetDec()
    {
        yield return new WaitForEndOfFrame();
        if (Dec1.cachedTextGenerator.characterCountVisible != Dec1.text.Length)
        {
            int NeedSatbleTextCount = Dec1.cachedTextGenerator.characterCountVisible;
            // Both parts are cut from stringbuild at the visible count, so together they rebuild
            // the trimmed introduction exactly.
            DecLeft = stringbuild.ToString().Substring(0, NeedSatbleTextCount);
            DecRight = stringbuild.ToString().Substring(NeedSatbleTextCount);
            Dec1.text = DecLeft;
            AdditionMoreDecText.text = DecRight;
            ShowMoreDecButton.SetActive(true);
            CloseShowMoreDecButton.SetActive(false);
        }
    }

    /// <summary>
    /// Waits a frame, then copies AdditionMoreDecText's height to the scrolled content and divides
    /// it into pages of 580 units. The down arrow appears only when the content is taller than one
    /// page, and the page counter restarts at 1.
    /// </summary>
    private IEnumerator SetAdditionMoreDecContent()
    {
        yield return new WaitForEndOfFrame();
        AdditionMoreDecContent.sizeDelta = new Vector2(AdditionMoreDecContent.sizeDelta.x, AdditionMoreDecText.rectTransform.sizeDelta.y);
        if (AdditionMoreDecContent.sizeDelta.y > 580)
        {
            DownfloowButton.SetActive(true);
        }
        else
        {
            DownfloowButton.SetActive(false);
        }
        // Rounding up counts a partial last page: a height of 1300 gives about 2.24 and so 3
        // pages, while anything from 1 to 580 gives 1.
        float curnumber = AdditionMoreDecContent.sizeDelta.y / 580;
        AdditionMoreDecContentScrollbarVerticalNumberOfSteps = (int)System.Math.Ceiling(curnumber);
        curFloowStep = 1;
    }

    /// <summary>
    /// Single click handler for every registered object. The GameObject's name picks the action, so
    /// renaming an object in the hierarchy stops its clicks from doing anything. Most cases first
    /// upload a button-click statistic that differs only in buttonName, then act.
    /// </summary>
    public void OnButtonClick(GameObject go, ClickType clickType = ClickType.None)
    {
        switch (go.name)
        {
            case "AppmangerButton":
                WindowManager.Instance.ShowPage(PageID.APP_MANAGER);
                break;
            case "DownfloowButton":
                // Raising the content by one page height scrolls the text down. With a 1300-unit
                // content in 3 pages, each click adds about 433.3 to anchoredPosition.y.
                float DownfloowHight = AdditionMoreDecContent.anchoredPosition.y + AdditionMoreDecContent.sizeDelta.y / AdditionMoreDecContentScrollbarVerticalNumberOfSteps;
                AdditionMoreDecContent.anchoredPosition = new Vector2(AdditionMoreDecContent.anchoredPosition.x, DownfloowHight);
                AdditionMoreDecContent.DOAnchorPos(new Vector2(AdditionMoreDecContent.anchoredPosition.x, DownfloowHight), 0, false);
                curFloowStep++;
                // The down arrow hides itself on the last page, and the up arrow is shown after
                // any move down.
                if (curFloowStep == AdditionMoreDecContentScrollbarVerticalNumberOfSteps)
                {
                    go.SetActive(false);
                }
                else if (AdditionMoreDecContentScrollbarVerticalNumberOfSteps > 1)
                {
                    DownfloowButton.SetActive(true);
                }
                UpfloowButton.SetActive(true);
                break;
            case "UpfloowButton":
                // Mirrors the down case: back one page, hiding the up arrow on page 1 and showing
                // the down arrow again.
                float UpfloowHight = AdditionMoreDecContent.anchoredPosition.y - AdditionMoreDecContent.sizeDelta.y / AdditionMoreDecContentScrollbarVerticalNumberOfSteps;
                AdditionMoreDecContent.DOAnchorPos(new Vector2(AdditionMoreDecContent.anchoredPosition.x, UpfloowHight), 0, false);
                curFloowStep--;
                if (curFloowStep == 1)
                {
                    go.SetActive(false);
                }
                else if (AdditionMoreDecContentScrollbarVerticalNumberOfSteps > 1)
                {
                    UpfloowButton.SetActive(true);
                }
                DownfloowButton.SetActive(true);
                break;
            // Opens the additional page and starts SetAdditionMoreDecContent to size it and count
            // its pages.
            case "ShowMoreDecButton":
                Debug.Log("应用详情页按钮点击 数据埋点");
                AppstoreButtonClickDataStatistic zhankaiIctdataStatistic = appWindow.GetAppStoreBusiness().statisticBusiness.
                    StartRecordStatisticEvent<AppstoreButtonClickDataStatistic, AppstoreButtonClickData>(ButtonClickEventType);
                AppstorenativeParams zhankaiappstorenativeParams = new AppstorenativeParams()
                {
                    location = AppStorePageId
                };

                AppstoreExtra zhankaiappstoreExtra = new AppstoreExtra()
                {
                    appId = CurShowAppResponse.appId.ToString(),
                    appName = CurShowAppResponse.name,
                    version = CurShowAppResponse.version,
                    pkgName = CurShowAppResponse.packageName,
                    buttonName = "展开"
                };

                AppstoreButtonClickData zhankaiappstoreInfoStatisticData = new AppstoreButtonClickData()
                {
                    type = ButtonClickEventType,
                    @params = zhankaiappstorenativeParams,
                    extra = zhankaiappstoreExtra
                };
                appWindow.GetAppStoreBusiness().statisticBusiness.
                UploadStatisticEvent<AppstoreButtonClickDataStatistic, AppstoreButtonClickData>(zhankaiIctdataStatistic, zhankaiappstoreInfoStatisticData);
                AdditionMoreDec.SetActive(true);
                CloseShowMoreDecButton.SetActive(true);
                go.SetActive(false);
                StartCoroutine(SetAdditionMoreDecContent());
                break;
            // Only hides the page. curFloowStep is set back to 1 when the page is opened again and
            // SetAdditionMoreDecContent runs.
            case "CloseShowMoreDecButton":
                Debug.Log("应用详情页按钮点击 数据埋点");
                AppstoreButtonClickDataStatistic closeIctdataStatistic = appWindow.GetAppStoreBusiness().statisticBusiness.
                    StartRecordStatisticEvent<AppstoreButtonClickDataStatistic, AppstoreButtonClickData>(ButtonClickEventType);
                AppstorenativeParams closeappstorenativeParams = new AppstorenativeParams()
                {
                    location = AppStorePageId
                };

                AppstoreExtra closeappstoreExtra = new AppstoreExtra()
                {
                    appId = CurShowAppResponse.appId.ToString(),
                    appName = CurShowAppResponse.name,
                    version = CurShowAppResponse.version,
                    pkgName = CurShowAppResponse.packageName,
                    buttonName = "收起"
                };

                AppstoreButtonClickData closeappstoreInfoStatisticData = new AppstoreButtonClickData()
                {
                    type = ButtonClickEventType,
                    @params = closeappstorenativeParams,
                    extra = closeappstoreExtra
                };
                appWindow.GetAppStoreBusiness().statisticBusiness.
                UploadStatisticEvent<AppstoreButtonClickDataStatistic, AppstoreButtonClickData>(closeIctdataStatistic, closeappstoreInfoStatisticData);
                go.SetActive(false);
                AdditionMoreDec.SetActive(false);
                ShowMoreDecButton.SetActive(true);
                break;
            case "LastRaw":
                // One step is sizeDelta.x divided by the screenshot count, the width of one cell
                // plus its spacing. Moving right by it brings the previous screenshot into view
                // over a 0.2 second tween.
                float LastRawHight = AppStoreDetailRawImageParent.anchoredPosition.x + AppStoreDetailRawImageParent.sizeDelta.x / AppStoreDetailRawImageScrollbarNumberOfSteps;
                AppStoreDetailRawImageParent.DOAnchorPos(new Vector2(LastRawHight, AppStoreDetailRawImageParent.anchoredPosition.y), 0.2f, false);
                CurAppStoreDetailRawImageStep--;
                // The previous arrow hides on the first screenshot, and the next arrow is shown
                // after any step back.
                if (CurAppStoreDetailRawImageStep == 1)
                {
                    LastRaw.SetActive(false);
                }
                else if (AppStoreDetailRawImageScrollbarNumberOfSteps > 1)
                {
                    LastRaw.SetActive(true);
                }
                NextRaw.SetActive(true);
                break;
            case "NextRaw":
                // Mirror of LastRaw: moves left by one cell, hides the next arrow on the last
                // screenshot and shows the previous arrow.
                float NextRawHight = AppStoreDetailRawImageParent.anchoredPosition.x - AppStoreDetailRawImageParent.sizeDelta.x / AppStoreDetailRawImageScrollbarNumberOfSteps;
                AppStoreDetailRawImageParent.DOAnchorPos(new Vector2(NextRawHight, AppStoreDetailRawImageParent.anchoredPosition.y), 0.2f, false);
                CurAppStoreDetailRawImageStep++;
                if (CurAppStoreDetailRawImageStep == AppStoreDetailRawImageScrollbarNumberOfSteps)
                {
                    NextRaw.SetActive(false);
                }
                else if (AppStoreDetailRawImageScrollbarNumberOfSteps > 1)
                {
                    NextRaw.SetActive(true);
                }
                LastRaw.SetActive(true);
                break;
            // Continues the rotation from the stored endRelatedNum, showing the next three
            // candidates.
            case "RefreshRelatedDataButton":
                RefreshRelatedData();
                break;
            case "ExitButton":
                // A task paused because Wi-Fi dropped is paused and deleted on exit and then
                // forgotten, so a later reconnect does not resume it.
                if (pauseData != null)
                {
                    FileDownloadManager.Instance.PauseDownload(pauseData);
                    FileDownloadManager.Instance.DeleteDownload(pauseData);
                    pauseData = null;
                }
                // Clearing the cached detail stops OnWindowShow and the refresh handlers from
                // redrawing this app after the page is left.
                if (CurShowAppResponse != null)
                {
                    Data = null;
                    CurShowAppResponse = null;
                    CurAppRecord = null;
                }
                WindowManager.Instance.ReturnToPrevious();
                break;
            // Purchase click; the statistic is sent whether or not the user is logged in.
            case "OnSale":
                Debug.Log("应用详情页按钮点击 数据埋点");
                AppstoreButtonClickDataStatistic onsaleIctdataStatistic = appWindow.GetAppStoreBusiness().statisticBusiness.
                    StartRecordStatisticEvent<AppstoreButtonClickDataStatistic, AppstoreButtonClickData>(ButtonClickEventType);
                AppstorenativeParams onsaleappstorenativeParams = new AppstorenativeParams()
                {
                    location = AppStorePageId
                };

                AppstoreExtra onsaleappstoreExtra = new AppstoreExtra()
                {
                    appId = CurShowAppResponse.appId.ToString(),
                    appName = CurShowAppResponse.name,
                    version = CurShowAppResponse.version,
                    pkgName = CurShowAppResponse.packageName,
                    buttonName = "立即购买"
                };

                AppstoreButtonClickData onsaleappstoreInfoStatisticData = new AppstoreButtonClickData()
                {
                    type = ButtonClickEventType,
                    @params = onsaleappstorenativeParams,
                    extra = onsaleappstoreExtra
                };
                appWindow.GetAppStoreBusiness().statisticBusiness.
                UploadStatisticEvent<AppstoreButtonClickDataStatistic, AppstoreButtonClickData>(onsaleIctdataStatistic, onsaleappstoreInfoStatisticData);
                // Without a login, the login dialog opens instead of continuing.
                if (!appWindow.GetAppStoreBusiness().m_LoginBusiness.IsLogin)
                {
                    WindowManager.Instance.ShowDialog<LoginDialog>(DialogEnum.LOGIN);
                }
                else
                {
                    Debug.LogErrorFormat("付费购买： {0}", OnSalePrice.text);
                }
                break;

            case "SaledDown":
                Debug.Log("应用详情页按钮点击 数据埋点");
                AppstoreButtonClickDataStatistic saledownIctdataStatistic = appWindow.GetAppStoreBusiness().statisticBusiness.
                    StartRecordStatisticEvent<AppstoreButtonClickDataStatistic, AppstoreButtonClickData>(ButtonClickEventType);
                AppstorenativeParams saledownappstorenativeParams = new AppstorenativeParams()
                {
                    location = AppStorePageId
                };

                AppstoreExtra saledownappstoreExtra = new AppstoreExtra()
                {
                    appId = CurShowAppResponse.appId.ToString(),
                    appName = CurShowAppResponse.name,
                    version = CurShowAppResponse.version,
                    pkgName = CurShowAppResponse.packageName,
                    buttonName = "下载"
                };

                AppstoreButtonClickData saledownappstoreInfoStatisticData = new AppstoreButtonClickData()
                {
                    type = ButtonClickEventType,
                    @params = saledownappstorenativeParams,
                    extra = saledownappstoreExtra
                };
                appWindow.GetAppStoreBusiness().statisticBusiness.
                UploadStatisticEvent<AppstoreButtonClickDataStatistic, AppstoreButtonClickData>(saledownIctdataStatistic, saledownappstoreInfoStatisticData);
                // Hides the State[0] panel first. It then either installs an apk that already
                // exists as a task, or asks for the download address.
                State[0].SetActive(false);

                string saledownlocalpath = Path.Combine(Application.persistentDataPath, CurShowAppResponse.name + ".apk");
                List<FileDownloadTask> saledownapks = FileDownloadManager.Instance.GetApkDownloadFile();
                Data = saledownapks.Find(p => p.videoPath == saledownlocalpath);

                // A task found at the apk path goes to silent install instead of downloading
                // again, and the click ends there whatever the task's state.
                if (Data != null)
                {
                    Debug.Log("安装:" + Data.videoPath);
                    SDKEnvironment.Instance.GetSettingsEnvironment().SlientInstallPackage(Data.videoPath);
                    return;
                }

                Debug.Log("获取下载链接");
                // GetDownloadUrl, attached to the business's AppAddress event, is the handler in
                // this class that starts a first-time download from an address.
                HTTPController.Instance.AppStoreGetAppAddress(CurShowAppResponse.apkSourcePath, appWindow.GetAppStoreBusiness().AppStoreGetAppAddressCallback);

                break;

            case "FreeDown":
                Debug.Log("应用详情页按钮点击 数据埋点");
                AppstoreButtonClickDataStatistic fredowmIctdataStatistic = appWindow.GetAppStoreBusiness().statisticBusiness.
                    StartRecordStatisticEvent<AppstoreButtonClickDataStatistic, AppstoreButtonClickData>(ButtonClickEventType);
                AppstorenativeParams fredowmappstorenativeParams = new AppstorenativeParams()
                {
                    location = AppStorePageId
                };

                AppstoreExtra fredowmappstoreExtra = new AppstoreExtra()
                {
                    appId = CurShowAppResponse.appId.ToString(),
                    appName = CurShowAppResponse.name,
                    version = CurShowAppResponse.version,
                    pkgName = CurShowAppResponse.packageName,
                    buttonName = "免费下载"
                };

                AppstoreButtonClickData fredowmappstoreInfoStatisticData = new AppstoreButtonClickData()
                {
                    type = ButtonClickEventType,
                    @params = fredowmappstorenativeParams,
                    extra = fredowmappstoreExtra
                };
                appWindow.GetAppStoreBusiness().statisticBusiness.
                UploadStatisticEvent<AppstoreButtonClickDataStatistic, AppstoreButtonClickData>(fredowmIctdataStatistic, fredowmappstoreInfoStatisticData);

                // Free downloads need a login; without one, the dialog opens and the click ends.
                if (!appWindow.GetAppStoreBusiness().m_LoginBusiness.IsLogin)
                {
                    WindowManager.Instance.ShowDialog<LoginDialog>(DialogEnum.LOGIN);
                    return;
                }

                // Same lookup as SaledDown: an existing task is installed, otherwise a download
                // address is requested.
                string localpath = Path.Combine(Application.persistentDataPath, CurShowAppResponse.name + ".apk");
                List<FileDownloadTask> apks = FileDownloadManager.Instance.GetApkDownloadFile();
                Data = apks.Find(p => p.videoPath == localpath);

                if (Data != null)
                {
                    Debug.Log("安装:" + Data.videoPath);
                    SDKEnvironment.Instance.GetSettingsEnvironment().SlientInstallPackage(Data.videoPath);
                    return;
                }

                Debug.Log("获取下载链接");
                HTTPController.Instance.AppStoreGetAppAddress(CurShowAppResponse.apkSourcePath, appWindow.GetAppStoreBusiness().AppStoreGetAppAddressCallback);

                break;
            case "PausUpdateDownloadingButton":
                Debug.Log("应用详情页按钮点击 数据埋点");
                AppstoreButtonClickDataStatistic pauspdownIctdataStatistic = appWindow.GetAppStoreBusiness().statisticBusiness.
                    StartRecordStatisticEvent<AppstoreButtonClickDataStatistic, AppstoreButtonClickData>(ButtonClickEventType);
                AppstorenativeParams pauspdownappstorenativeParams = new AppstorenativeParams()
                {
                    location = AppStorePageId
                };

                AppstoreExtra pauspdownappstoreExtra = new AppstoreExtra()
                {
                    appId = CurShowAppResponse.appId.ToString(),
                    appName = CurShowAppResponse.name,
                    version = CurShowAppResponse.version,
                    pkgName = CurShowAppResponse.packageName,
                    buttonName = "暂停更新"
                };

                AppstoreButtonClickData pauspdownappstoreInfoStatisticData = new AppstoreButtonClickData()
                {
                    type = ButtonClickEventType,
                    @params = pauspdownappstorenativeParams,
                    extra = pauspdownappstoreExtra
                };
                appWindow.GetAppStoreBusiness().statisticBusiness.
                UploadStatisticEvent<AppstoreButtonClickDataStatistic, AppstoreButtonClickData>(pauspdownIctdataStatistic, pauspdownappstoreInfoStatisticData);

                // Pauses the current task and shows the paused-update panel. The later pause
                // notice reaches TaskStateChangedEvent, which swaps State[5] for State[4] only if
                // State[5] is still active.
                FileDownloadManager.Instance.PauseDownload(Data);
                appDownUIStateMachine.ChangeState(AppDownUIStateEnum.updatingPause); //更新暂停置为暂停态
                break;
            case "ContinueUpdateDownloadingButton":
                Debug.Log("应用详情页按钮点击 数据埋点");
                AppstoreButtonClickDataStatistic conpdownIctdataStatistic = appWindow.GetAppStoreBusiness().statisticBusiness.
                    StartRecordStatisticEvent<AppstoreButtonClickDataStatistic, AppstoreButtonClickData>(ButtonClickEventType);
                AppstorenativeParams conpdownappstorenativeParams = new AppstorenativeParams()
                {
                    location = AppStorePageId
                };

                AppstoreExtra conpdownappstoreExtra = new AppstoreExtra()
                {
                    appId = CurShowAppResponse.appId.ToString(),
                    appName = CurShowAppResponse.name,
                    version = CurShowAppResponse.version,
                    pkgName = CurShowAppResponse.packageName,
                    buttonName = "继续更新"
                };

                AppstoreButtonClickData conpdownappstoreInfoStatisticData = new AppstoreButtonClickData()
                {
                    type = ButtonClickEventType,
                    @params = conpdownappstorenativeParams,
                    extra = conpdownappstoreExtra
                };
                appWindow.GetAppStoreBusiness().statisticBusiness.
                UploadStatisticEvent<AppstoreButtonClickDataStatistic, AppstoreButtonClickData>(conpdownIctdataStatistic, conpdownappstoreInfoStatisticData);

                FileDownloadManager.Instance.ResumeDownload(Data);
                appDownUIStateMachine.ChangeState(AppDownUIStateEnum.updating); //更新开始置为更新中状态
                break;
            case "PausDownloadingButton":
                Debug.Log("应用详情页按钮点击 数据埋点");
                AppstoreButtonClickDataStatistic pausdownIctdataStatistic = appWindow.GetAppStoreBusiness().statisticBusiness.
                    StartRecordStatisticEvent<AppstoreButtonClickDataStatistic, AppstoreButtonClickData>(ButtonClickEventType);
                AppstorenativeParams pausdownappstorenativeParams = new AppstorenativeParams()
                {
                    location = AppStorePageId
                };

                AppstoreExtra pausdownappstoreExtra = new AppstoreExtra()
                {
                    appId = CurShowAppResponse.appId.ToString(),
                    appName = CurShowAppResponse.name,
                    version = CurShowAppResponse.version,
                    pkgName = CurShowAppResponse.packageName,
                    buttonName = "暂停下载"
                };

                AppstoreButtonClickData pausdownappstoreInfoStatisticData = new AppstoreButtonClickData()
                {
                    type = ButtonClickEventType,
                    @params = pausdownappstorenativeParams,
                    extra = pausdownappstoreExtra
                };
                appWindow.GetAppStoreBusiness().statisticBusiness.
                UploadStatisticEvent<AppstoreButtonClickDataStatistic, AppstoreButtonClickData>(pausdownIctdataStatistic, pausdownappstoreInfoStatisticData);

                // The buttons are swapped here at once. When the pause notice arrives with
                // State[2] active, TaskStateChangedEvent sets the same pair again.
                go.SetActive(false);
                ContinueDownloadingButton.SetActive(true);
                FileDownloadManager.Instance.PauseDownload(Data);
                break;
            case "ContinueDownloadingButton":
                Debug.Log("应用详情页按钮点击 数据埋点");
                AppstoreButtonClickDataStatistic contdownIctdataStatistic = appWindow.GetAppStoreBusiness().statisticBusiness.
                    StartRecordStatisticEvent<AppstoreButtonClickDataStatistic, AppstoreButtonClickData>(ButtonClickEventType);
                AppstorenativeParams contdownappstorenativeParams = new AppstorenativeParams()
                {
                    location = AppStorePageId
                };

                AppstoreExtra contdownappstoreExtra = new AppstoreExtra()
                {
                    appId = CurShowAppResponse.appId.ToString(),
                    appName = CurShowAppResponse.name,
                    version = CurShowAppResponse.version,
                    pkgName = CurShowAppResponse.packageName,
                    buttonName = "继续下载"
                };

                AppstoreButtonClickData contdownappstoreInfoStatisticData = new AppstoreButtonClickData()
                {
                    type = ButtonClickEventType,
                    @params = contdownappstorenativeParams,
                    extra = contdownappstoreExtra
                };
                appWindow.GetAppStoreBusiness().statisticBusiness.
                UploadStatisticEvent<AppstoreButtonClickDataStatistic, AppstoreButtonClickData>(contdownIctdataStatistic, contdownappstoreInfoStatisticData);
                // Swaps back to the pause button and resumes the same Data task.
                go.SetActive(false);
                PausDownloadingButton.SetActive(true);
                FileDownloadManager.Instance.ResumeDownload(Data);
                break;
            case "OpenButton":
            case "CanOpenButton":
                Debug.Log("应用详情页按钮点击 数据埋点");
                AppstoreButtonClickDataStatistic ckIctdataStatistic = appWindow.GetAppStoreBusiness().statisticBusiness.
                    StartRecordStatisticEvent<AppstoreButtonClickDataStatistic, AppstoreButtonClickData>(ButtonClickEventType);
                AppstorenativeParams ckappstorenativeParams = new AppstorenativeParams()
                {
                    location = AppStorePageId
                };

                AppstoreExtra ckappstoreExtra = new AppstoreExtra()
                {
                    appId = CurShowAppResponse.appId.ToString(),
                    appName = CurShowAppResponse.name,
                    version = CurShowAppResponse.version,
                    pkgName = CurShowAppResponse.packageName,
                    buttonName = "打开"
                };

                AppstoreButtonClickData ckappstoreInfoStatisticData = new AppstoreButtonClickData()
                {
                    type = ButtonClickEventType,
                    @params = ckappstorenativeParams,
                    extra = ckappstoreExtra
                };
                appWindow.GetAppStoreBusiness().statisticBusiness.
                UploadStatisticEvent<AppstoreButtonClickDataStatistic, AppstoreButtonClickData>(ckIctdataStatistic, ckappstoreInfoStatisticData);

                // LocalAppDic is keyed by app name, and its indexer throws KeyNotFoundException
                // for a missing key, so these buttons work only for apps present in it.
                string packageName = appWindow.GetAppStoreBusiness().LocalAppDic[CurShowAppResponse.name].packageName;
                Debug.Log("打开APP " + packageName);
                AndroidJavaObject javaActivity = JavaObjectContainer.Instance.CurrentActivity;

                // Launches the package through the Java helper's static StartApp, passing the
                // current activity.
                JavaObjectContainer.Instance.CommonUtils.CallStatic("StartApp", packageName, javaActivity);

                break;
            case "UpdateButton":
                Debug.Log("应用详情页按钮点击 数据埋点");
                AppstoreButtonClickDataStatistic updownIctdataStatistic = appWindow.GetAppStoreBusiness().statisticBusiness.
                    StartRecordStatisticEvent<AppstoreButtonClickDataStatistic, AppstoreButtonClickData>(ButtonClickEventType);
                AppstorenativeParams updownappstorenativeParams = new AppstorenativeParams()
                {
                    location = AppStorePageId
                };

                AppstoreExtra updownappstoreExtra = new AppstoreExtra()
                {
                    appId = CurShowAppResponse.appId.ToString(),
                    appName = CurShowAppResponse.name,
                    version = CurShowAppResponse.version,
                    pkgName = CurShowAppResponse.packageName,
                    buttonName = "更新"
                };

                AppstoreButtonClickData updownappstoreInfoStatisticData = new AppstoreButtonClickData()
                {
                    type = ButtonClickEventType,
                    @params = updownappstorenativeParams,
                    extra = updownappstoreExtra
                };
                appWindow.GetAppStoreBusiness().statisticBusiness.
                UploadStatisticEvent<AppstoreButtonClickDataStatistic, AppstoreButtonClickData>(updownIctdataStatistic, updownappstoreInfoStatisticData);

                // Updates need a login, as free downloads do.
                if (!appWindow.GetAppStoreBusiness().m_LoginBusiness.IsLogin)
                {
                    WindowManager.Instance.ShowDialog<LoginDialog>(DialogEnum.LOGIN);
                    return;
                }

                // Uses the update callback. GetUpdateDownloadUrl, attached to AppUpdateAddress, is
                // the handler that starts an update download and enters the updating panel.
                HTTPController.Instance.AppStoreGetAppAddress(CurShowAppResponse.apkSourcePath, appWindow.GetAppStoreBusiness().AppStoreGetUpdateAppAddressCallback);

                break;
            default:
                // Any other name counts as a related-app item when the part before the first
                // underscore equals the class name; other names do nothing.
                string[] IsAppStoreRelatedDataItem = go.name.Split('_');
                if (IsAppStoreRelatedDataItem[0].Equals(typeof(AppStoreRelatedDataItem).Name))
                {
                    // Clearing the record and resetting endRelatedNum starts a fresh rotation of
                    // related apps. The newest version of the clicked app is then requested by id
                    // and device name and handled by GetNewestApp.
                    CurAppRecord = null;
                    appStoreBusiness.endRelatedNum = 0;
                    // int.Parse throws for a part that is not a whole number. Names built in
                    // RefreshRelatedData put the appId here.
                    int appId = int.Parse(IsAppStoreRelatedDataItem[1]);
                    AppStoreGetAppNewVersionInfoRequest request = new AppStoreGetAppNewVersionInfoRequest();
                    request.appIds = new List<string>();
                    request.appIds.Add(appId.ToString());
                    request.deviceName = CommonUtils.GetDeviceName();
                    HTTPController.Instance.AppStoreGetAppVersionInfo(request, appWindow.GetAppStoreBusiness().GetNewestApp);
                }

                break;
        }
    }

    /// <summary>
    /// 检查本地app信息
    /// </summary>
    /// <returns></returns>
    private bool CheckLocalAppInfo()
    {
        // Installed means the app name is a key in LocalAppDic. In that case the purchase panel
        // closes, the download panel shows installed or needupdate, and true is returned;
        // otherwise the uninstalled panel is shown and false is returned.
        if (appWindow.GetAppStoreBusiness().LocalAppDic.ContainsKey(CurShowAppResponse.name))
        {

            appShowUIStateMachine.ChangeState(AppShowUIStateEnum.close);

            //开始时存在之前安装过，比较是否可以更新
            Debug.Log("本地已经安装   " + CurShowAppResponse.name);
            long localVersion = appWindow.GetAppStoreBusiness().LocalAppDic[CurShowAppResponse.name].versionCode;
            Debug.LogFormat("本地APP版本==== {0},详情APP版本==== {1},app名字：{2}", localVersion, CurShowAppResponse.versionCode.Value, CurShowAppResponse.name);
            // versionCode.Value throws InvalidOperationException when the detail has no
            // versionCode. An equal or newer local version counts as installed; local 12 against
            // remote 13 shows needupdate.
            if (localVersion >= CurShowAppResponse.versionCode.Value)
            {
                Debug.Log("QRX 跳转已安装状态");
                ChangeAppDownUIState(AppDownUIStateEnum.installed);
            }
            else
            {
                Debug.Log("QRX 跳转更新状态");
                ChangeAppDownUIState(AppDownUIStateEnum.needupdate);
            }

            return true;
        }

        Debug.Log("QRX 调整未安装状态");
        ChangeAppDownUIState(AppDownUIStateEnum.uninstalled);
        return false;
    }

    /// <summary>
    /// Starts a first-time download from a resolved address. It shows the downloading panel,
    /// records the package id in updateVersionCode, asks FileDownloadManager to download the apk
    /// under the app name, then looks up the task so Data points at it. The lookup comes after
    /// DownloadApkFile, so a task created by that call can be found; if none is found, Data is null
    /// and progress events are dropped by the Data check.
    /// </summary>
    private void GetDownloadUrl(string path)
    {
        appDownUIStateMachine.ChangeState(AppDownUIStateEnum.downloading);
        updateVersionCode = CurShowAppResponse.id;
        Debug.Log(string.Format("下载文件名：{0}", CurShowAppResponse.name));
        Debug.Log("下载地址：" + path);
        FileDownloadManager.Instance.DownloadApkFile(CurShowAppResponse.name, path);
        string localpath = Path.Combine(Application.persistentDataPath, CurShowAppResponse.name + ".apk");
        // Both totals are set from printSize, because TaskProcessChangedEvent parses them back to
        // turn percentages into downloaded amounts.
        TotalNeedDownloadMb.text = CurShowAppResponse.printSize;
        TotalUpdateNeedDownloadMb.text = CurShowAppResponse.printSize;
        Debug.Log("安装包下载中...");
        List<FileDownloadTask> apks = FileDownloadManager.Instance.GetApkDownloadFile();
        Data = apks.Find(p => p.videoPath == localpath);
        if (Data != null)
        {
            Debug.Log("开始下载找到当前下载目标:  " + Data.videoPath);
        }
    }

    /// <summary>
    /// Same steps as GetDownloadUrl, but it enters the updating panel, whose progress widgets live
    /// in State[5].
    /// </summary>
    private void GetUpdateDownloadUrl(string path)
    {
        appDownUIStateMachine.ChangeState(AppDownUIStateEnum.updating);
        updateVersionCode = CurShowAppResponse.id;
        Debug.Log(string.Format("下载文件名：{0}", CurShowAppResponse.name));
        Debug.Log("下载地址：" + path);
        FileDownloadManager.Instance.DownloadApkFile(CurShowAppResponse.name, path);
        string localpath = Path.Combine(Application.persistentDataPath, CurShowAppResponse.name + ".apk");
        TotalNeedDownloadMb.text = CurShowAppResponse.printSize;
        TotalUpdateNeedDownloadMb.text = CurShowAppResponse.printSize;
        Debug.Log("安装包下载中...");
        List<FileDownloadTask> apks = FileDownloadManager.Instance.GetApkDownloadFile();
        Data = apks.Find(p => p.videoPath == localpath);
        if (Data != null)
        {
            Debug.Log("找到当前下载目标:  " + Data.videoPath);
        }
    }

    /// <summary>
    /// Reacts only to state changes of the current task. A pause swaps the pause and continue
    /// buttons when State[2] is active, or replaces State[5] with State[4] when an update was
    /// running. Every other state is only logged.
    /// </summary>
    private void TaskStateChangedEvent(FileDownloadTask data)
    {
        Debug.Log("下载状态更新: " + data.name);
        if (Data == null || ((Data != null && Data != data)))//准备下载的 不是 目前 要下载的APP
        {
            return;
        }

        switch (data.state)
        {
            case FileDownloadState.pause:
                Debug.Log("当前下载APP暂停中");
                // State[2] is checked before State[5]; if neither is active, a pause changes
                // nothing on screen.
                if (State[2].activeSelf)
                {
                    PausDownloadingButton.SetActive(false);
                    ContinueDownloadingButton.SetActive(true);
                }
                else if (State[5].activeSelf)
                {
                    State[5].SetActive(false);
                    State[4].SetActive(true);
                }
                break;
            case FileDownloadState.tobeload:
                Debug.Log("当前下载APP准备开始");
                break;
            case FileDownloadState.loading:
                Debug.Log("当前下载APP下载中");
                break;
            case FileDownloadState.loaded:
                Debug.Log("当前下载APP下载完成");
                break;
            case FileDownloadState.deleted:
                Debug.Log("当前下载APP删除");
                break;
            case FileDownloadState.error:
                Debug.Log("当前下载APP出错了,刷新界面： " + data.name);
                break;
        }
    }

    /// <summary>
    /// Downloaded amount derived from the total and the percentage. It is kept as a field but read
    /// only inside TaskProcessChangedEvent.
    /// </summary>
    long curLoadMb;
    /// <summary>
    /// Updates the status text and progress for the current task, treating progress as a percent.
    /// The fill is progress times 0.01, and the downloaded amount is the parsed total times the
    /// same factor, truncated to long. With a total of 200 and progress 25, curLoadMb is 50 and
    /// fillAmount 0.25. Only the active panel is written: State[2] for downloads, State[5] for
    /// updates.
    /// </summary>
    private void TaskProcessChangedEvent(FileDownloadTask data)
    {
        Debug.Log("下载APP进度变化");
        if (Data == null || ((Data != null && data != Data)))
        {
            Debug.Log("当前下载变化非当前APP -w- >>>>变化app名：  " + data.name + "   >>>>当前app名：  " + (Data == null ? string.Empty : Data.name));
            return;//下载任务的  不是目前 要下载的
        }
        #region "设置进度条下面百分比文字"
        // Progress of 0 or less keeps the preparing label, and any positive value switches to the
        // downloading label. Each Text is assigned only when its content differs.
        if (data.progress <= 0)
        {
            if (!DownStateText.text.Equals("准备下载"))
            {
                DownStateText.text = "准备下载";
            }

            if (!UpdateDownStateText.text.Equals("准备下载"))
            {
                UpdateDownStateText.text = "准备下载";
            }
        }
        else
        {
            if (!DownStateText.text.Equals("正在下载"))
            {
                DownStateText.text = "正在下载";
            }

            if (!UpdateDownStateText.text.Equals("正在下载"))
            {
                UpdateDownStateText.text = "正在下载";
            }

        }
        #endregion
        Debug.Log("下载APP进度变化选择条件变化");
        if (State[2].activeSelf)//下载状态
        {
            // UiTools.getPrintSize works both ways: string to number here, and number back to
            // display text on the next line.
            curLoadMb = (long)(UiTools.getPrintSize(TotalNeedDownloadMb.text) * data.progress * 0.01f);
            Debug.Log("QRX curLoadMb ==> " + curLoadMb);
            CurDownloadMb.text = UiTools.getPrintSize(curLoadMb);
            DownProgress.fillAmount = data.progress * 0.01f;
            Debug.Log(data.name + " 下载进度条变化   " + data.progress + " ----> " + CurDownloadMb.text + "  总大小：" + TotalNeedDownloadMb.text);
        }
        else if (State[5].activeSelf)//更新状态
        {
            curLoadMb = (long)(UiTools.getPrintSize(TotalUpdateNeedDownloadMb.text) * data.progress * 0.01f);
            CurUpdateDownloadMb.text = UiTools.getPrintSize(curLoadMb);
            UpdateDownProgress.fillAmount = data.progress * 0.01f;
            Debug.Log(data.name + " 下载更新进度条变化   " + data.progress + " ----> " + CurUpdateDownloadMb.text);
        }

    }

    /// <summary>
    /// Acts only when the finished path is this app's apk path. It shows the finished panel, then
    /// reports a download count for appId with the package id, with no callback.
    /// </summary>
    private void OnApkDownloadComplete(string apkPath)
    {
        if (CurShowAppResponse == null)
        {
            Debug.Log("当前查询详情的APP不存在");
            return;
        }
        // Downloads for other apps finish without touching this page.
        if (apkPath != Path.Combine(Application.persistentDataPath, CurShowAppResponse.name + ".apk"))
        {
            return;
        }

        Debug.LogFormat("下载完成 路径 ：------- {0}", apkPath);
        appDownUIStateMachine.ChangeState(AppDownUIStateEnum.downFinish);
        AppStoreUpdateDownLoadCountRequest request = new AppStoreUpdateDownLoadCountRequest()
        {
            appId = CurShowAppResponse.appId,
            packageId = CurShowAppResponse.id
        };
        Debug.LogFormat("q请求更新下载次数:  {0},{1}", request.appId, request.packageId);
        HTTPController.Instance.AppStoreUpdateDownloadCount(request, null);
    }

    /// <summary>
    /// Regaining focus runs SetData again with the cached detail, so the install state and task
    /// state are read afresh; losing focus only logs.
    /// </summary>
    private void OnApplicationFocus(bool isFocus)
    {
        if (isFocus)
        {
            Debug.Log("回到游戏");
            if (CurShowAppResponse != null)
            {
                List<AppStoreGetAppDetailByPackageIdResponse> listResponse = new List<AppStoreGetAppDetailByPackageIdResponse>();
                listResponse.Add(CurShowAppResponse);
                Debug.Log("非一级菜单进入的-----------刷新详情页");
                SetData(listResponse);
            }
        }
        else
        {
            Debug.Log("离开游戏");
        }
    }

    /// <summary>
    /// Refreshes only when the notice names the app on display. An actionName of "1" only adds log
    /// lines and does not change the outcome.
    /// </summary>
    private void ReceiveBroadcast(string actionName, string appName)
    {
        Debug.Log("安装卸载通知：" + appName);
        if (actionName.Equals("1") && CurShowAppResponse != null)
        {
            Debug.Log("安装的版本： " + CurShowAppResponse.versionCode);
            Debug.Log("安装的包名： " + CurShowAppResponse.packageName);
        }
        if (CurShowAppResponse == null)
        {
            return;
        }
        if (!CurShowAppResponse.name.Equals(appName))
        {
            return;
        }

        List<AppStoreGetAppDetailByPackageIdResponse> listResponse = new List<AppStoreGetAppDetailByPackageIdResponse>();
        listResponse.Add(CurShowAppResponse);
        Debug.Log("安装卸载-----------刷新详情页");
        SetData(listResponse);
    }

    /// <summary>
    /// Shared refresh used when local-app info arrives and when Wi-Fi reconnects; it does nothing
    /// when no detail is cached.
    /// </summary>
    private void NeedRefresh()
    {
        if (CurShowAppResponse == null)
        {
            return;
        }

        List<AppStoreGetAppDetailByPackageIdResponse> listResponse = new List<AppStoreGetAppDetailByPackageIdResponse>();
        listResponse.Add(CurShowAppResponse);
        SetData(listResponse);
        Debug.Log("QRX 刷新详情页");
    }

    /// <summary>
    /// On disconnect, a loading apk task for this app is paused and kept in pauseData. On reconnect
    /// that task is resumed and the page redrawn. A task only in tobeload is not paused here.
    /// </summary>
    private void OnWifiChange(bool isConnect)
    {
        if (isConnect)
        {
            if (pauseData != null)
            {
                FileDownloadManager.Instance.ResumeDownload(pauseData);
                pauseData = null;
            }
            NeedRefresh();
            Debug.Log("重连刷新-----------刷新详情页");
        }
        else
        {
            if (CurShowAppResponse != null)
            {
                string localpath = Path.Combine(Application.persistentDataPath, CurShowAppResponse.name + ".apk");
                List<FileDownloadTask> apks = FileDownloadManager.Instance.GetApkDownloadFile();
                // Data is overwritten with the lookup result, which may be null.
                Data = apks.Find(p => p.videoPath == localpath);

                // Only apk tasks are considered, and among them only one in the loading state is
                // paused and remembered.
                if (Data != null && Data.fileType == FileType.ApkFile)
                {
                    Debug.Log("断网，请求暂停下载安装包=====>" + localpath);
                    if (Data.state == FileDownloadState.loading)
                    {
                        Debug.Log("断网当前app处于loading状态");
                        FileDownloadManager.Instance.PauseDownload(Data);
                        pauseData = Data;
                    }
                }
            }
        }
    }

    void OnOpenLoginWindow()
    {
    }

    /// <summary>
    /// Screenshot count set in ShowAppResponseOthers, used as the divisor for the strip's step
    /// width.
    /// </summary>
    int AppStoreDetailRawImageScrollbarNumberOfSteps;    //滚动条步数 //图片的数量
    /// <summary>
    /// Page count of the additional description, set by SetAdditionMoreDecContent and used as the
    /// divisor for each scroll step.
    /// </summary>
    int AdditionMoreDecContentScrollbarVerticalNumberOfSteps;
    /// <summary>
    /// Screenshot now in view, starting at 1, kept between 1 and the screenshot count by the arrow
    /// visibility rules.
    /// </summary>
    int CurAppStoreDetailRawImageStep;  //当前图片第几张
    /// <summary>
    /// Attaches business and download events, builds the state tables and machines on first use and
    /// starts them at none. It redraws the cached detail if there is one and maps the back key to
    /// ExitButton.
    /// </summary>
    protected override void OnWindowShow()
    {
        gameObject.SetActive(true);
        // appWindow is looked up once. If the lookup fails, the business and settings
        // subscriptions below are skipped.
        if (appWindow == null)
        {
            appWindow = (WindowManager.Instance.GetWindowFromPageID(PageID.APP_STORE)) as AppStoreWindow;
        }
        if (appWindow != null)
        {

            appWindow.curRecord += GetAppDetail;
            appWindow.GetAppStoreBusiness().SetRelatedRecord += GetAppDetail;
            appWindow.GetAppStoreBusiness().m_LocalDataBusiness.OnAppUninstallSuccess += ReceiveBroadcast;
            appWindow.GetAppStoreBusiness().AppAddress += GetDownloadUrl;
            appWindow.GetAppStoreBusiness().AppUpdateAddress += GetUpdateDownloadUrl;
            appWindow.GetAppStoreBusiness().GetAppDetailByPackageIdResponse += SetData;
            appWindow.GetAppStoreBusiness().OnApkDownloadFail += ApkDownFail;
            appWindow.GetSettingsBusiness().OnWifiChange += OnWifiChange;
        }
        if (appStoreBusiness == null)
        {
            appStoreBusiness = BusinessManager.Instance.GetBusiness<AppStoreBusiness>(BusinessName.AppStoreBusiness);
        }

        // The machines must exist and be initialised before SetData below, because SetData changes
        // their states.
        InitAppShowUIStateMachineDic();
        InitAppDownUIStateMachineDic();
        InitAppResponseUIStateMachineDic();

        appShowUIStateMachine.Init(this, appShowUIStateDic, AppShowUIStateEnum.none);
        appDownUIStateMachine.Init(this, appDownUIStateDic, AppDownUIStateEnum.none);
        appResponseUIStateMachine.Init(this, appResponseUIStateDic, AppResponseUIStateEnum.none);

        Debug.Log("打开DetailsWindow刷新一次...");
        // Download events are attached on every show and removed on every hide, keeping one
        // subscription each while the window is visible.
        FileDownloadManager.Instance.TaskStateChangedEvent += TaskStateChangedEvent;
        FileDownloadManager.Instance.TaskProcessChangedEvent += TaskProcessChangedEvent;
        FileDownloadManager.Instance.OnApkDownloadComplete += OnApkDownloadComplete;
        appWindow.GetAppStoreBusiness().OnGetLocalAppInfo += NeedRefresh;
        if (CurShowAppResponse != null)
        {
            List<AppStoreGetAppDetailByPackageIdResponse> listResponse = new List<AppStoreGetAppDetailByPackageIdResponse>();
            listResponse.Add(CurShowAppResponse);
            Debug.Log("打开-----------刷新详情页");
            SetData(listResponse);
        }
        // The back key takes the same path as ExitButton, including deleting a task paused by
        // Wi-Fi loss.
        LormeroInputManager.Instance.RegistBackKey(BackKeyCode.Back, () =>
        {
            OnButtonClick(ExitButton, ClickType.None);
        });
    }



    /// <summary>
    /// Drops the task reference, removes every subscription added in OnWindowShow, releases the
    /// three machines and deactivates the object. CurShowAppResponse is kept, so a later show
    /// redraws the same app unless ExitButton cleared it.
    /// </summary>
    protected override void OnWindowHide()
    {
        if (CurShowAppResponse != null)
        {
            Debug.Log("详情页关闭");
            Data = null;//关闭窗体置空
        }
        if (appWindow != null)
        {
            appWindow.curRecord -= GetAppDetail;
            appWindow.GetAppStoreBusiness().SetRelatedRecord -= GetAppDetail;
            appWindow.GetAppStoreBusiness().m_LocalDataBusiness.OnAppUninstallSuccess -= ReceiveBroadcast;
            appWindow.GetAppStoreBusiness().AppAddress -= GetDownloadUrl;
            appWindow.GetAppStoreBusiness().AppUpdateAddress -= GetUpdateDownloadUrl;
            appWindow.GetAppStoreBusiness().GetAppDetailByPackageIdResponse -= SetData;
            appWindow.GetAppStoreBusiness().OnApkDownloadFail -= ApkDownFail;
            appWindow.GetSettingsBusiness().OnWifiChange -= OnWifiChange;
        }
        appWindow.GetAppStoreBusiness().OnGetLocalAppInfo -= NeedRefresh;
        FileDownloadManager.Instance.TaskStateChangedEvent -= TaskStateChangedEvent;
        FileDownloadManager.Instance.TaskProcessChangedEvent -= TaskProcessChangedEvent;
        FileDownloadManager.Instance.OnApkDownloadComplete -= OnApkDownloadComplete;
        appShowUIStateMachine.Release();
        appDownUIStateMachine.Release();
        appResponseUIStateMachine.Release();

        gameObject.SetActive(false);
    }

    private void CheckResponse()
    {
        
    }
    #region "----应用响应状态---"
    /// <summary>
    /// Built once on the first show; maps each response state to its handler object, which is
    /// reused on later shows.
    /// </summary>
    Dictionary<AppResponseUIStateEnum, IState<DetailsWindow>> appResponseUIStateDic;
    private void InitAppResponseUIStateMachineDic()
    {
        if (appResponseUIStateDic == null)
        {
            appResponseUIStateDic = new Dictionary<AppResponseUIStateEnum, IState<DetailsWindow>>();
            appResponseUIStateDic.Add(AppResponseUIStateEnum.close, new AppResponseCloseUIState());
            appResponseUIStateDic.Add(AppResponseUIStateEnum.none, new AppResponseNoneUIState());
            appResponseUIStateDic.Add(AppResponseUIStateEnum.gotten, new AppResponseGottenUIState());
            appResponseUIStateDic.Add(AppResponseUIStateEnum.intheorder, new AppResponseIntherorderUIState());
            appResponseUIStateDic.Add(AppResponseUIStateEnum.orderfail, new AppResponseOrderfailUIState());
            appResponseUIStateDic.Add(AppResponseUIStateEnum.ordersuccess, new AppResponseOrdersuccessUIState());
            appResponseUIStateDic.Add(AppResponseUIStateEnum.unordered, new AppResponseUnorderedUIState());
        }

        if (appResponseUIStateMachine == null)
        {
            appResponseUIStateMachine = new AppResponseUIStateMachine();
        }
    }

    /// <summary>
    /// Public wrapper around the response machine; the machine must already exist, so
    /// InitAppResponseUIStateMachineDic has to have run.
    /// </summary>
    public void ChangeAppResponseUIState(AppResponseUIStateEnum appResponseState)
    {
        appResponseUIStateMachine.ChangeState(appResponseState);
    }
    #endregion

    #region "----应用售卖状态----"
    Dictionary<AppShowUIStateEnum, IState<DetailsWindow>> appShowUIStateDic;
    /// <summary>
    /// Creates the purchase-state table and machine only when missing. Dictionary.Add throws
    /// ArgumentException on a repeated key, so each enum value can appear once.
    /// </summary>
    private void InitAppShowUIStateMachineDic()
    {
        if (appShowUIStateDic == null)
        {
            appShowUIStateDic = new Dictionary<AppShowUIStateEnum, IState<DetailsWindow>>();
            appShowUIStateDic.Add(AppShowUIStateEnum.free, new AppShowFreeUIState());
            appShowUIStateDic.Add(AppShowUIStateEnum.limited, new AppShowLimitedUIState());
            appShowUIStateDic.Add(AppShowUIStateEnum.vip, new AppShowVipUIState());
            appShowUIStateDic.Add(AppShowUIStateEnum.onsale, new AppShowOnSaleUIState());
            appShowUIStateDic.Add(AppShowUIStateEnum.close, new AppShowCloseUIState());
            appShowUIStateDic.Add(AppShowUIStateEnum.none, new AppShowNoneUIState());
        }

        if (appShowUIStateMachine == null)
        {
            appShowUIStateMachine = new AppShowUIStateMachine();
        }
    }

    public void ChangeAppShowUIState(AppShowUIStateEnum appState)
    {
        appShowUIStateMachine.ChangeState(appState);
    }
    #endregion

    #region "----应用下载状态----"
    Dictionary<AppDownUIStateEnum, IState<DetailsWindow>> appDownUIStateDic;
    /// <summary>
    /// Nine download states, the two update states among them, are mapped to their handlers. Adding
    /// a new AppDownUIStateEnum value requires an entry here before ChangeState can use it.
    /// </summary>
    private void InitAppDownUIStateMachineDic()
    {
        if (appDownUIStateDic == null)
        {
            appDownUIStateDic = new Dictionary<AppDownUIStateEnum, IState<DetailsWindow>>();
            appDownUIStateDic.Add(AppDownUIStateEnum.downloading, new AppDownDownloadingUIState());
            appDownUIStateDic.Add(AppDownUIStateEnum.downloadingPause, new AppDownDownloadingPauseUIState());
            appDownUIStateDic.Add(AppDownUIStateEnum.installed, new AppDownInstalledUIState());
            appDownUIStateDic.Add(AppDownUIStateEnum.needupdate, new AppDownNeedUpdateUIState());
            appDownUIStateDic.Add(AppDownUIStateEnum.none, new AppDownNoneUIState());
            appDownUIStateDic.Add(AppDownUIStateEnum.downFinish, new AppDownFinishUIState());
            appDownUIStateDic.Add(AppDownUIStateEnum.uninstalled, new AppDownUninstalledUIState());

            appDownUIStateDic.Add(AppDownUIStateEnum.updating, new AppDownUpdatingUIState());
            appDownUIStateDic.Add(AppDownUIStateEnum.updatingPause, new AppDownUpdatingPauseUIState());
        }

        if (appDownUIStateMachine == null)
        {
            appDownUIStateMachine = new AppDownUIStateMachine();
        }
    }

    public void ChangeAppDownUIState(AppDownUIStateEnum appState)
    {
        appDownUIStateMachine.ChangeState(appState);
    }
    #endregion


    /// <summary>
    /// Resets the download area to a neutral layout: every State panel hidden, both bars and
    /// current-amount texts zeroed, both totals set from printSize, and pause buttons shown instead
    /// of continue buttons. It does nothing when no detail is cached, because printSize is read
    /// from it.
    /// </summary>
    public void ShowUiDefault()
    {
        if (CurShowAppResponse == null) return;
        //先全部关闭
        Debug.Log("状态全部默认关闭");
        for (int i = 0; i < State.Length; i++)
        {
            State[i].SetActive(false);
        }

        CurDownloadMb.text = "0MB";
        Debug.Log("设置数据结构  CurDownloadMb.text清空");
        CurUpdateDownloadMb.text = "0MB";
        DownProgress.fillAmount = 0;
        UpdateDownProgress.fillAmount = 0;
        TotalNeedDownloadMb.text = CurShowAppResponse.printSize;
        TotalUpdateNeedDownloadMb.text = CurShowAppResponse.printSize;
        Debug.Log(CurShowAppResponse.name + "=====================>APP包大小： " + CurShowAppResponse.printSize);
        ContinueDownloadingButton.SetActive(false);
        PausDownloadingButton.SetActive(true);
        UpdateButton.SetActive(true);
        ContinueUpdateDownloadingButton.SetActive(false);
        PausUpdateDownloadingButton.SetActive(true);
    }

    /// <summary>
    /// Ticks each machine's Breathe every frame. The null checks cover frames before the first
    /// OnWindowShow creates the machines.
    /// </summary>
    private void Update()
    {
        if (appShowUIStateMachine != null) appShowUIStateMachine.Breathe();
        if (appDownUIStateMachine != null) appDownUIStateMachine.Breathe();
        if (appResponseUIStateMachine != null) appResponseUIStateMachine.Breathe();
    }

    /// <summary>
    /// Redraws the cached detail after a failed download. SetData then deletes the task if its
    /// state is error or deleted and shows the purchase panel for the fee type again.
    /// </summary>
    private void ApkDownFail()
    {
        if (CurShowAppResponse != null)
        {
            List<AppStoreGetAppDetailByPackageIdResponse> listResponse = new List<AppStoreGetAppDetailByPackageIdResponse>();
            listResponse.Add(CurShowAppResponse);
            Debug.Log("非一级菜单进入的-----------刷新详情页");
            SetData(listResponse);
        }
    }
}
