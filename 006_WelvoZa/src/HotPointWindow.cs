/*
 * Shows the hot-recommendation pages in a marquee, one HotPointMarqueeCell per page, and routes
 * item clicks by content type to video, 8K or static-URL playback or to launching an Android app
 * or game. On first show, while the marquee is empty, it moves the reload button onto the first
 * bottom-menu button, becomes the marquee's delegate and, with Wi-Fi, requests the page count.
 * OnGetNavPageCount stores the count, installs a per-page exposure-statistics action and reloads
 * the marquee, which then calls GetMarqueeItem for each cell. Location, set by that action, is
 * shared with playback.
 */
using UnityEngine;
using UnityEngine.UI;
using IxvoRa.Class;

public class HotPointWindow : WindowBase, IMarqueeDelegate
{
    public MarqueeGroup marqueeGroup;
    public Button reloadBtn;
    public Button SearchBtn;
    private MovieDataBusiness movieDataBusiness;
    private SettingsBusiness settingsBusiness;
    private int totalCount;
    StatisticBusiness statisticBusiness;
    LoginBusiness loginBusiness;
    HistoryBusiness historyBusiness;
    /// <summary>
    /// Set by the marquee action from the nav data's locations at the page index, and used as the
    /// location of every playback source started here except static-URL playback. It is null when
    /// the nav data or its locations list is null.
    /// </summary>
    public string Location;
    public NoNetTip noNetTip;

    protected override void OnWindowShow()
    {
        gameObject.SetActive(true);
        if (movieDataBusiness == null)
        {
            movieDataBusiness = Singleton<BusinessManager>.Instance.GetBusiness<MovieDataBusiness>(BusinessName.MovieDataBusiness);
        }
        if (settingsBusiness == null)
        {
            settingsBusiness = Singleton<BusinessManager>.Instance.GetBusiness<SettingsBusiness>(BusinessName.SettingsBusiness);
        }
        if (statisticBusiness == null)
        {
            statisticBusiness = Singleton<BusinessManager>.Instance.GetBusiness<StatisticBusiness>(BusinessName.StatisticBusiness);
        }
        if (loginBusiness == null)
        {
            loginBusiness = Singleton<BusinessManager>.Instance.GetBusiness<LoginBusiness>(BusinessName.LoginBusiness);
        }
        if (historyBusiness == null)
        {
            historyBusiness = Singleton<BusinessManager>.Instance.GetBusiness<HistoryBusiness>(BusinessName.HistoryBusiness);
        }
        SearchBtn.gameObject.SetActive(SingletonMono<LormeroWindowsController>.Instance.EnableSearch);
        SearchBtn.onClick.AddListener(EnterSearchWindow);
        //获取热推第一页信息
        movieDataBusiness.OnGetNavPageCount += OnGetNavPageCount;
        settingsBusiness.OnWifiChange += OnWifiChange;
        reloadBtn.onClick.AddListener(ReloadClick);
        noNetTip.Hide();
        if (marqueeGroup.isEmpty())
        {
            // Parents the reload button to bottom-menu button 0; OnWindowHide moves it back under
            // this window.
            SetReloadBtnPos(0);
            // The delegate is set only on this first-show path.
            marqueeGroup.SetMarqueeDelegate(this);
            if (!settingsBusiness.GetWifiState())
            {
                noNetTip.Show(settingsBusiness.ShowWifiSettings);
            }
            else
            {
                noNetTip.Hide();
                movieDataBusiness.GetNavPageCount();
            }
        }
    }

    void EnterSearchWindow()
    {
        Singleton<WindowManager>.Instance.ShowPage(PageID.SEARCH);
        SingletonMono<LormeroWindowsController>.Instance.EnterSearchPageId = PageID.HOT_POINT;
    }

    protected override void OnWindowHide()
    {
        gameObject.SetActive(false);
        movieDataBusiness.OnGetNavPageCount -= OnGetNavPageCount;
        settingsBusiness.OnWifiChange -= OnWifiChange;
        SearchBtn.onClick.RemoveListener(EnterSearchWindow);
        reloadBtn.onClick.RemoveListener(ReloadClick);
        ReleaseReloadBtnPoss();
    }

    void OnGetNavPageCount(int count)
    {
        SingletonMono<LormeroWindowsController>.Instance.UploadStartLoad();
        totalCount = count;
        // Runs with a page index given by the marquee: it stores that page's location and uploads
        // an exposure statistic with the page's id, location and group id.
        System.Action<int> actionTemp = a =>
        {
            Location = HTTPController.Instance.hotRecommendedNavData?.locations?[a];
            ExposeDataStatistic exposeDataStatistic = statisticBusiness.StartRecordStatisticEvent<ExposeDataStatistic, ExposeDataStatisticData>("EXPOSE_DATA_STATISTIC");
            StatisticParams eventParams = new StatisticParams();
            eventParams.pageID = HTTPController.Instance.hotRecommendedNavData?.pageIDs[a];
            eventParams.location = Location;
            eventParams.groupid = HTTPController.Instance.hotRecommendedNavData?.groupID;
            ExposeDataStatisticData exposeData = new ExposeDataStatisticData();
            exposeData.eventParams = eventParams;
            statisticBusiness.UploadStatisticEvent<ExposeDataStatistic, ExposeDataStatisticData>(exposeDataStatistic, exposeData);
            Debug.Log(HTTPController.Instance.hotRecommendedNavData?.pageIDs[a]);
        };
        marqueeGroup.Action = actionTemp;
        // Reloads from the marquee's current cell position rather than from 0.
        marqueeGroup.ReloadMarquee(marqueeGroup.cellNum);
    }

    #region 实现IMarqueeDelegate接口
    public int GetMarqueeListCount()
    {
        return totalCount;
    }

    /// <summary>
    /// Requests page data for this index asynchronously. Indices are compared directly, so a reply
    /// whose index differs leaves the cell unfilled.
    /// </summary>
    public MarqueeCellBase GetMarqueeItem(MarqueeGroup group, int index)
    {
        HotPointMarqueeCell targetCell = group.GetPrefabInstance(group.marqueeCellPrefab) as HotPointMarqueeCell;
        movieDataBusiness.GetNavPageData(index, navPageData =>
        {
            if (navPageData.index == index)
            {
                targetCell.SetData(navPageData);
                targetCell.OnItemClick = obj => OnItemClick(obj);
            }
        });
        return targetCell;
    }
    #endregion

    /// <summary>
    /// Dispatches by ContentType string: "1" launches an app, "2" plays 8K, "3" launches a game,
    /// "10" plays a static URL and "4" plays a ContentData flagged as 8K; any unlisted type does
    /// nothing. The as casts give null for a mismatched type, which the three play methods log and
    /// return on.
    /// </summary>
    void OnItemClick(ContentDataBase data)
    {
        switch (data.ContentType)
        {
            case "":
                StartPlay(data as ContentData,false);
                break;

            case "1":
                StartApp(data as SkipContentData);
                break;
            case "2":
                StartPlay8K(data as HRContentData );
                break;
            case "3":
                StartGame(data as SkipContentData);
                break;
            case "10":
                StartPlayStaticUrl(data as StaticAddressData);
                break;
            case "4":
                StartPlay(data as ContentData, true);
                break;
        }
    }
    
    /// <summary>
    /// Shows a toast and returns when Wi-Fi is off. For a logged-in user with history for the
    /// asset, playback resumes from the stored seek time, episode and name, e.g. a stored 30.9
    /// becomes 30000 ms.
    /// </summary>
    void StartPlay(ContentData data,bool is8KMedia)
    {
        if (data == null)
        {
            Debug.LogError("StartPlay: contentdate is null");
            return;
        }
        if (!settingsBusiness.GetWifiState())
        {
            Singleton<WindowManager>.Instance.ShowToast("wifi已断开");
            return;
        }
        
        float seektime = 0f;
        string dataContentId = data.id;
        string dataName = data.name;
        if (loginBusiness.IsLogin)
        {
            string userid = loginBusiness.SecondaryToken.userInfo.userId;
            string _assetId = data.assetId;
            if (historyBusiness.SeletDataSql(userid, "mId", _assetId, "history") == null)
            {
            }
            else
            {
                seektime = float.Parse(historyBusiness.SeletDataSql(userid, "mId", _assetId, "history"));
                dataContentId = historyBusiness.SeletEpisodeSql(userid, "mId", _assetId, "history");
                dataName = historyBusiness.SeletSqlData(userid, "mId", _assetId, "name", "name", "history");
            }
        }
        VideoSourceAdapter.Create()
            .SetAssetId(data.assetId)
            .SetContId(dataContentId)
            .SetName(dataName)
            .SetMsg(data.tip_msg)
            .SetSourceEnum(data.programTypeV2 == "LIVE" ? PlaySourceEnum.Live : PlaySourceEnum.HotRecommendation)
            .SetLocation(Location)
            .SetSeekTime((int)seektime * 1000)
            .Save();

        // For 8K media, it replaces the Live or HotRecommendation source, set just before, on the
        // video returned by GetCurrentVideo.
        if (is8KMedia)
        {
            VideoSourceAdapter.GetCurrentVideo().SetSourceEnum(PlaySourceEnum.BrasaTor8k);
        }
        Singleton<WindowManager>.Instance.ShowPage(PageID.THEATRE);
    }
    
    void StartPlay8K(HRContentData data)
    {
        if (data == null)
        {
            Debug.LogError("StartPlay: contentdate is null");
            return;
        }
        if (!settingsBusiness.GetWifiState())
        {
            Singleton<WindowManager>.Instance.ShowToast("wifi已断开");
            return;
        }

        // Plays the item's vid as the URL in 8K panorama mode with left-right 3D, without resume
        // history, with seek time -1.
        VideoSourceAdapter.Create().SetName(data.name)
            .SetMode(PlayModeEnum._8K_Panorama)
            .SetPlayType(PlayTypeEnum.ThreeD_LeftRight)
            .SetSourceEnum(PlaySourceEnum._8K)
            .SetLocation(Location)
            .SetSeekTime(-1)
            .SetUrl(data.vid)
            .Save();

        Singleton<WindowManager>.Instance.ShowPage(PageID.THEATRE);
    }
    void StartPlayStaticUrl(StaticAddressData data)
    {
        if (data == null)
        {
            Debug.LogError("StartPlayStaticUrl: contentdate is null");
            return;
        }
        if (!settingsBusiness.GetWifiState())
        {
            Singleton<WindowManager>.Instance.ShowToast("wifi已断开");
            return;
        }
        // Plays the static URL as a local 2D source in normal mode with seek time -1, without
        // history or Location.
        int seektime = -1;
        PlayModeEnum playMode = PlayModeEnum.Normal;
         PlayTypeEnum playType = PlayTypeEnum.TwoD;
        VideoSourceAdapter.Create().SetSourceEnum(PlaySourceEnum.Local).SetUrl(data.staticUrl).SetSeekTime(seektime).
              SetMode(playMode).SetPlayType(playType).Save();
       
        Singleton<WindowManager>.Instance.ShowPage(PageID.THEATRE);
    }

    void StartGame(SkipContentData data)
    {
        AndroidJavaClass jc = Singleton<JavaObjectContainer>.Instance.CommonUtils;
        AndroidJavaObject jo = Singleton<JavaObjectContainer>.Instance.CurrentActivity;
        // Calls the static Java method with the activity first and the URL second; StartApp passes
        // them in the opposite order.
        jc.CallStatic("StartGame", jo, data.skipUrl);
        Debug.Log("StartGame");
    }

    void StartApp(SkipContentData data)
    {
        AndroidJavaClass jc = Singleton<JavaObjectContainer>.Instance.CommonUtils;
        AndroidJavaObject jo = Singleton<JavaObjectContainer>.Instance.CurrentActivity;
        jc.CallStatic("StartApp", data.skipUrl, jo);
        Debug.Log("StartGame");
    }

    /// <summary>
    /// Only a reconnect reloads, by requesting the page count again; a disconnect leaves the page
    /// as it is.
    /// </summary>
    void OnWifiChange(bool isConnect)
    {
        if (isConnect)
        {
            noNetTip.Hide();
            movieDataBusiness.GetNavPageCount();
        }
    }

    void ReloadClick()
    {
        if (!settingsBusiness.GetWifiState())
        {
            noNetTip.Show(settingsBusiness.ShowWifiSettings);
        }
        else
        {
            movieDataBusiness.GetNavPageCount();
        }
    }

    void SetReloadBtnPos(int num)
    {
        // Unity's object test is false for a missing or destroyed button, so the reload button is
        // then left where it is. Otherwise it is parented to that button and centred at local
        // position zero.
        if (SingletonMono<LormeroWindowsController>.Instance.downMenuGroup.groupBtns[num])
        {
            reloadBtn.GetComponent<RectTransform>().parent = SingletonMono<LormeroWindowsController>.Instance.downMenuGroup.groupBtns[num].GetComponent<RectTransform>();
            reloadBtn.GetComponent<RectTransform>().localPosition = Vector3.zero;
        }
    }

    void ReleaseReloadBtnPoss()
    {
        if (reloadBtn.GetComponent<RectTransform>().parent != GetComponent<RectTransform>())
        {
            reloadBtn.GetComponent<RectTransform>().parent = GetComponent<RectTransform>();
        }
    }

    /// <summary>
    /// Passes the name to FileDownloadManager.OnVideoExist and returns its task unchanged.
    /// </summary>
    public FileDownloadTask OnCheckVideoExist(string videoName)
    {
        return Singleton<FileDownloadManager>.Instance.OnVideoExist(videoName);
    }
}
