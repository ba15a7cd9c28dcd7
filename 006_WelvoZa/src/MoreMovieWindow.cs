/*
 * Runs the more-movie window by chaining callbacks between the data services and the category
 * container. Main categories arrive with a locally built guess-you-like entry put first and go to
 * the container. The container's main click requests head categories, and its head click requests
 * page content. The page-count event reloads the marquee, which requests each page as a cell is
 * built. Filter changes request new category data, and item clicks resolve resume data from
 * history before opening playback.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using IxvoRa.Class;
using MoreMovieMarqueeCell = CloudOnSchoolMarqueeCell;


/// <summary>
/// Also serves as the marquee's data source through GetMarqueeListCount and GetMarqueeItem.
/// </summary>
public class MoreMovieWindow : WindowBase, IMarqueeDelegate
{
    public MarqueeGroup marqueeGroup;
    public MoreMovieCategoryContainer moreMoveCategoryContainer;
    public Button reloadBtn;
    public Button SearchBtn;
    public Button moreFilterBtn;
    public NoNetTip noNetTip;
    public const int ITEM_PER_CELL = 8;

    [Header("GuessYouLike")]
    public GameObject guessLikeRefreshGam;
    public GameObject guessLikeLoginGam;
    public Button guessLikeRefreshBtn;
    public Button guessLikeLoginBtn;

    private MovieDataBusiness movieDataBusiness;
    private SettingsBusiness settingsBusiness;
    private List<ContentData> videoList;
    /// <summary>
    /// Page count from the last OnGetPageCount, returned as the marquee length.
    /// </summary>
    private int totalPage;
    /// <summary>
    /// After a filter change this is the container's own condition instance, so setting pageStart
    /// here also changes the object the container edits.
    /// </summary>
    private ChannelSearchCondition currentCondition;
    /// <summary>
    /// Records whether guess-you-like is shown; OnLoginChange acts only on that page.
    /// </summary>
    private MoreMoviePage moviePage = MoreMoviePage.Other;
    private LoginBusiness loginBusiness;
    private HistoryBusiness historyBusiness;
    private StatisticBusiness  statisticBusiness;

    /// <summary>
    /// Services are looked up once and cached. Most handlers attached here are detached in
    /// OnWindowHide, so the two lists must stay matched or callbacks fire twice. Initial loading
    /// runs only while the marquee has no cells: without Wi-Fi it shows the tip and stops,
    /// otherwise it requests the main categories.
    /// </summary>
    protected override void OnWindowShow()
    {
        this.gameObject.SetActive(true);

        if (movieDataBusiness == null)
            movieDataBusiness = Singleton<BusinessManager>.Instance.GetBusiness<MovieDataBusiness>(BusinessName.MovieDataBusiness);

        if (settingsBusiness == null)
            settingsBusiness = Singleton<BusinessManager>.Instance.GetBusiness<SettingsBusiness>(BusinessName.SettingsBusiness);

        if (loginBusiness == null)
            loginBusiness = Singleton<BusinessManager>.Instance.GetBusiness<LoginBusiness>(BusinessName.LoginBusiness);

        if (historyBusiness == null)
            historyBusiness = Singleton<BusinessManager>.Instance.GetBusiness<HistoryBusiness>(BusinessName.HistoryBusiness);
        if (statisticBusiness == null)
            statisticBusiness = Singleton<BusinessManager>.Instance.GetBusiness<StatisticBusiness>(BusinessName.StatisticBusiness);

        movieDataBusiness.OnGetCategoryData += OnGetCategoryData;
        movieDataBusiness.OnGetPageCount += OnGetPageCount;
      
        settingsBusiness.OnWifiChange += OnWifiChange;
        moreMoveCategoryContainer.OnSearchConditionChange += OnSearchConditionChange;

        SearchBtn.gameObject.SetActive(SingletonMono<LormeroWindowsController>.Instance.EnableSearch);
        SearchBtn.onClick.AddListener(EnterSearchWindow);

        moreMoveCategoryContainer.OnMainCategoryChange += OnMainCategoryChange;
        moreMoveCategoryContainer.OnHeadCategoryChange += OnHeadCategoryChange;

        reloadBtn.onClick.AddListener(ReloadClick);

        marqueeGroup.SetMarqueeDelegate(this);

        guessLikeRefreshBtn.onClick.AddListener(GuessRefreshClick);
        guessLikeLoginBtn.onClick.AddListener(GuessLoginClick);

        loginBusiness.OnLoginChange += OnLoginChange;

        this.moreFilterBtn.onClick.AddListener(MoreFilterClick);

        noNetTip.Hide();
        // A non-empty marquee means content is already loaded, so it is shown again as is.
        if (marqueeGroup.isEmpty())
        {
            // Parents the reload button under the bottom menu button at index 1.
            SetReloadBtnPos(1);
            moreMoveCategoryContainer.Init();
            if (!settingsBusiness.GetWifiState())
            {
                noNetTip.Show(settingsBusiness.ShowWifiSettings);
                return;
            }
            noNetTip.Hide();
            movieDataBusiness.GetMainCategoryData(OnGetMainCategoryData);
        }
    }

    /// <summary>
    /// Detaches the data, settings, container and button handlers added on show, and returns the
    /// reload button to this window.
    /// </summary>
    protected override void OnWindowHide()
    {
        this.gameObject.SetActive(false);

        movieDataBusiness.OnGetCategoryData -= OnGetCategoryData;
        movieDataBusiness.OnGetPageCount -= OnGetPageCount;
        
        settingsBusiness.OnWifiChange -= OnWifiChange;
        moreMoveCategoryContainer.OnSearchConditionChange -= OnSearchConditionChange;

        moreMoveCategoryContainer.OnMainCategoryChange -= OnMainCategoryChange;
        moreMoveCategoryContainer.OnHeadCategoryChange -= OnHeadCategoryChange;

        SearchBtn.onClick.RemoveListener(EnterSearchWindow);
        reloadBtn.onClick.RemoveListener(ReloadClick);

        guessLikeRefreshBtn.onClick.RemoveListener(GuessRefreshClick);
        guessLikeLoginBtn.onClick.RemoveListener(GuessLoginClick);
        moreFilterBtn.onClick.RemoveListener(MoreFilterClick);
        // 离开「更多」，取消「重新加载」和 组件的父子关系
        ReleaseReloadBtnPoss();
    }
    /// <summary>
    /// Opens search and records MORE_MOVIE as the page search was entered from.
    /// </summary>
    private void EnterSearchWindow()
    {
        Singleton<WindowManager>.Instance.ShowPage(PageID.SEARCH);
        SingletonMono<LormeroWindowsController>.Instance.EnterSearchPageId = PageID.MORE_MOVIE;
    }

    #region 实现Marquee代理函数

    public int GetMarqueeListCount()
    {
        return totalPage;
    }

    /// <summary>
    /// Returns a cell at once and fills it when data arrives. Marquee index 0 asks for page 1
    /// through pageStart. The reply fills the cell only when its page index matches the one
    /// requested, so a reply for any other page is dropped.
    /// </summary>
    public MarqueeCellBase GetMarqueeItem(MarqueeGroup group, int index)
    {
        var cell = group.GetPrefabInstance(this.marqueeGroup.marqueeCellPrefab) as MoreMovieMarqueeCell;
        cell.transform.SetAsFirstSibling();

        if (currentCondition == null)
        {
            currentCondition = new ChannelSearchCondition();
        }
        currentCondition.pageStart = index + 1;
        movieDataBusiness.GetCategoryDataForPage(currentCondition, (channelPageData) =>
        {
            if (index + 1 == channelPageData.index)
            {
                var videoList = channelPageData.contentDatas;
                cell.SetData(videoList);
                cell.OnItemClick = OnItemClick;
            }
        });
        return cell;
    }
    #endregion

    #region 监听UI事件

    /// <summary>
    /// When logged in and history holds a record for this asset, the stored seek time, episode id
    /// and name replace the item's own. The seek time is truncated before scaling: 12.7 becomes
    /// (int)12.7 * 1000 = 12000 ms.
    /// </summary>
    private void OnItemClick(ContentData data)
    {
        float seektime = 0;
        string id = data.id;
        string name = data.name;
        if (loginBusiness.IsLogin)
        {
            string userId = loginBusiness.SecondaryToken.userInfo.userId;
            string assetId = data.assetId;
            if (historyBusiness.SeletDataSql(userId, "mId", assetId, "history") != null)
            {
                // float.Parse throws if the stored value is not a number.
                seektime = float.Parse(historyBusiness.SeletDataSql(userId, "mId", assetId, "history"));
                id = historyBusiness.SeletEpisodeSql(userId, "mId", assetId, "history");
                name= historyBusiness.SeletSqlData(userId, "mId", assetId, "name", "name", "history");
            }
        }

        // Program type "LIVE" selects live playback; any other type plays as a more-movie item.
        VideoSourceAdapter.Create()
            .SetAssetId(data.assetId)
            .SetContId(id)
            .SetName(name)
            .SetSourceEnum(data.programTypeV2 == "LIVE" ? PlaySourceEnum.PROGRAME_LIVE : PlaySourceEnum.TYPE_MORE_MOVIE)
            .SetLocation(moreMoveCategoryContainer.Location)
            .SetSeekTime((int)seektime*1000)
            .Save();
        Singleton<WindowManager>.Instance.ShowPage(PageID.THEATRE);
    }


    #endregion
    #region 回调函数
    /// <summary>
    /// Stores the new page count and reloads the marquee from position 0.
    /// </summary>
    private void OnGetPageCount(int pageCount)
    {
        SingletonMono<LormeroWindowsController>.Instance.UploadStartLoad();
        this.totalPage = pageCount;
        this.marqueeGroup.ReloadMarquee(0);
    }

    /// <summary>
    /// Keeps the condition for later page requests; the service answers through the events
    /// subscribed on show.
    /// </summary>
    private void OnSearchConditionChange(ChannelSearchCondition condition)
    {
        currentCondition = condition;
        movieDataBusiness.GetCategoryData(condition);
    }

    private void OnGetCategoryData(ChannelCategoryData channelCategoryData)
    {
        moreMoveCategoryContainer.SetChannelCategoryData(channelCategoryData);
    }

    /// <summary>
    /// The marquee cell count is reset only when the id changes, so clicking the current main
    /// category again keeps it. Id 0010 is the guess-you-like entry: it clears the head group,
    /// loads recommendations, and shows the login prompt only when logged out. Every click then
    /// uploads an exposure event whose type keeps its default unless actionType is set.
    /// </summary>
    private void OnMainCategoryChange(MoreWonderfulLevelOnePageData data)
    {
        if (moreMoveCategoryContainer.mainCategoryID != data.id)
        {
            moreMoveCategoryContainer.mainCategoryID = data.id;
            marqueeGroup.cellNum = 0;
        }

        if (data.id != "0010")
        {
            moviePage = MoreMoviePage.Other;
            guessLikeRefreshGam.SetActive(false);
            guessLikeLoginGam.SetActive(false);
            movieDataBusiness.GetHeadCategoryData(data.id, OnGetHeadCategoryData);
        }
        else
        {
            moviePage = MoreMoviePage.GuessLike;
            guessLikeRefreshGam.SetActive(true);
            var isLogin = loginBusiness.IsLogin;
            guessLikeLoginGam.SetActive(!isLogin);
            moreMoveCategoryContainer.headCategoryGroup.ClearGroup();
            movieDataBusiness.GetGuessYouLikeData();
        }
        
        ExposeDataStatistic statisticEvent = statisticBusiness.StartRecordStatisticEvent<ExposeDataStatistic, ExposeDataStatisticData>("EXPOSE_DATA_STATISTIC");
        ExposeDataStatisticData statisticData = new ExposeDataStatisticData();
        StatisticParams statisticParams = new StatisticParams();
        statisticParams.pageID = data.id;
        statisticParams.location = data.loaction;
        statisticData.eventParams = statisticParams;
        statisticData.type = string.IsNullOrEmpty(data.actionType) ? statisticData.type : data.actionType;
        statisticBusiness.UploadStatisticEvent(statisticEvent, statisticData);
        Debug.Log("More movie :" + data.id+ "action type:"+data.actionType);
    }

    /// <summary>
    /// Inserting at 0 makes guess-you-like the default when no mainCategoryID matches; the incoming
    /// list is modified in place.
    /// </summary>
    private void OnGetMainCategoryData(List<MoreWonderfulLevelOnePageData> dataList)
    {        
        dataList.Insert(0, GuessYouLikeMainCategory());
        moreMoveCategoryContainer.SetMainCategoryData(dataList);
    }

    /// <summary>
    /// Storing the id lets a later SetHeadCategoryData rebuild reselect it.
    /// </summary>
    private void OnHeadCategoryChange(MoreWonderfulLevelTwoPageData data)
    {
        moreMoveCategoryContainer.headCategoryID = data.id;

        movieDataBusiness.GetFirstLevelPageContent(data.id);
    }

    private void OnGetHeadCategoryData(List<MoreWonderfulLevelTwoPageData> dataList)
    {
        moreMoveCategoryContainer.SetHeadCategoryData(dataList);
    }

    /// <summary>
    /// Only reconnection reloads main categories; a disconnect is ignored here.
    /// </summary>
    private void OnWifiChange(bool isConnect)
    {
        if (isConnect)
        {
            noNetTip.Hide();
            movieDataBusiness.GetMainCategoryData(OnGetMainCategoryData);
        }
    }

    /// <summary>
    /// Same Wi-Fi gate as the first load: shows the tip instead of requesting.
    /// </summary>
    private void ReloadClick()
    {
        if (!settingsBusiness.GetWifiState())
        {
            noNetTip.Show(settingsBusiness.ShowWifiSettings);
            return;
        }
        movieDataBusiness.GetMainCategoryData(OnGetMainCategoryData);
    }

    /// <summary>
    /// This id must match the check in OnMainCategoryChange.
    /// </summary>
    private MoreWonderfulLevelOnePageData GuessYouLikeMainCategory()
    {
        var category = new MoreWonderfulLevelOnePageData()
        {
            name = "猜你喜欢",
            id = "0010"
        };
        return category;
    }


    private void GuessRefreshClick()
    {
        movieDataBusiness.GetGuessYouLikeData();
    }

    private void GuessLoginClick()
    {
        Singleton<WindowManager>.Instance.ShowPage(PageID.LOGIN);
    }

    /// <summary>
    /// b is the new login state; the prompt shows only while logged out.
    /// </summary>
    private void OnLoginChange(bool b)
    {
        if (moviePage != MoreMoviePage.GuessLike)
            return;
        guessLikeLoginGam.SetActive(!b);
    }
    /// <summary>
    /// Without Wi-Fi the click does nothing.
    /// </summary>
    private void MoreFilterClick()
    {
        if (settingsBusiness.GetWifiState())
        {
            Singleton<WindowManager>.Instance.ShowPage(PageID.MOREFILTER);
        }
    }

    /// <summary>
    /// 设置「重新加载」按钮的父节点，进入「更多」页面使用
    /// </summary>
    private void SetReloadBtnPos(int num)
    {
        if ((bool)SingletonMono<LormeroWindowsController>.Instance.downMenuGroup.groupBtns[num])
        {
            reloadBtn.GetComponent<RectTransform>().parent = SingletonMono<LormeroWindowsController>.
                Instance.downMenuGroup.groupBtns[num].GetComponent<RectTransform>();
            // Assigning parent keeps the world position, so localPosition is zeroed to place the
            // button at the menu button's origin.
            reloadBtn.GetComponent<RectTransform>().localPosition = Vector3.zero;
        }
    }

    /// <summary>
    /// 将「重新加载」按钮的父节点还原为本窗口，离开「更多」页面调用
    /// </summary>
    private void ReleaseReloadBtnPoss()
    {
        // Reparents only when the button sits elsewhere, so hiding without an earlier move changes
        // nothing.
        if (reloadBtn.GetComponent<RectTransform>().parent != GetComponent<RectTransform>())
        {
            reloadBtn.GetComponent<RectTransform>().parent = GetComponent<RectTransform>();
        }
    }
    #endregion
}
