/*
 * Shows a paged, category-filtered list of videos in a marquee and starts playback when an item is
 * picked. On show it looks up its business services once, subscribes to business, Wi-Fi and
 * category-container events, and, only while the marquee has no cells, initializes the category
 * container and then either shows the no-network tip or requests the main categories. Picks flow
 * from the container through this window to the business: a main category fetches head categories,
 * a head category fetches first-level content, and a search condition fetches category data. The
 * resulting page count sets totalPage and reloads the marquee, which then asks GetMarqueeItem for
 * each page cell.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using IxvoRa.Class;

public class CloudOnSchoolWindow : WindowBase, IMarqueeDelegate
{
    public const int ITEM_PER_CELL = 8;
    public MarqueeGroup marqueeGroup;
    public MoreMovieCategoryContainer moreMoveCategoryContainer;
    public Button reloadBtn;
    public Button SearchBtn;
    public NoNetTip noNetTip;

    private CloudOnSchoolBusiness cloudOnSchoolBusiness;
    private SettingsBusiness settingsBusiness;
    private List<ContentData> videoList;
    /// <summary>
    /// Page count from OnGetPageCount; it is both the marquee's cell count and the total shown on
    /// each cell.
    /// </summary>
    private int totalPage;
    /// <summary>
    /// One object is reused for every page request: GetMarqueeItem overwrites its pageStart before
    /// each fetch.
    /// </summary>
    private ChannelSearchCondition currentCondition;//保存当前搜索条件
    private LoginBusiness loginBusiness;
    private HistoryBusiness historyBusiness;
    private StatisticBusiness statisticBusiness;

    protected override void OnWindowShow()
    {
        gameObject.SetActive(true);
        // Services are looked up only on the first show and kept for later shows and hides.
        if (settingsBusiness == null)
        {
            settingsBusiness = Singleton<BusinessManager>.Instance.GetBusiness<SettingsBusiness>(BusinessName.SettingsBusiness);
        }
        if (loginBusiness == null)
        {
            loginBusiness = Singleton<BusinessManager>.Instance.GetBusiness<LoginBusiness>(BusinessName.LoginBusiness);
        }
        if(historyBusiness == null)
        {
            historyBusiness = Singleton<BusinessManager>.Instance.GetBusiness<HistoryBusiness>(BusinessName.HistoryBusiness);
        }
        if(statisticBusiness == null)
        {
            statisticBusiness = Singleton<BusinessManager>.Instance.GetBusiness< StatisticBusiness>(BusinessName.StatisticBusiness);
        }
        if (cloudOnSchoolBusiness == null)
        {
            cloudOnSchoolBusiness = Singleton<BusinessManager>.Instance.GetBusiness<CloudOnSchoolBusiness>(BusinessName.CloudOnSchoolBusiness);
        }
        // Each of these subscriptions has a matching removal in OnWindowHide; without it, a second
        // show would add every handler a second time.
        cloudOnSchoolBusiness.OnGetCategoryData += OnGetCategoryData;
        cloudOnSchoolBusiness.OnGetPageCount += OnGetPageCount;
        settingsBusiness.OnWifiChange += OnWifiChange;
        moreMoveCategoryContainer.OnSearchConditionChange += OnSearchConditionChange;
        SearchBtn.gameObject.SetActive(SingletonMono<LormeroWindowsController>.Instance.EnableSearch);
        SearchBtn.onClick.AddListener(EnterSearchWindow);
        moreMoveCategoryContainer.OnMainCategoryChange += OnMainCategoryChange;
        moreMoveCategoryContainer.OnHeadCategoryChange += OnHeadCategoryChange;
        reloadBtn.onClick.AddListener(ReloadClick);
        marqueeGroup.SetMarqueeDelegate(this);
        noNetTip.Hide();
        // Content is loaded only while the marquee is empty, so later shows keep the cells that
        // are already built.
        if (marqueeGroup.isEmpty())
        {
            moreMoveCategoryContainer.Init();
            // Without Wi-Fi, nothing is requested here; loading resumes later through OnWifiChange
            // or ReloadClick.
            if (!settingsBusiness.GetWifiState())
            {
                noNetTip.Show(settingsBusiness.ShowWifiSettings);
            }
            else
            {
                noNetTip.Hide();
                cloudOnSchoolBusiness.GetMainCategoryData(OnGetMainCategoryData);
            }
        }
    }
    protected override void OnWindowHide()
    {
        gameObject.SetActive(false);
        cloudOnSchoolBusiness.OnGetCategoryData -= OnGetCategoryData;
        cloudOnSchoolBusiness.OnGetPageCount -= OnGetPageCount;
        settingsBusiness.OnWifiChange -= OnWifiChange;
        moreMoveCategoryContainer.OnSearchConditionChange -= OnSearchConditionChange;
        moreMoveCategoryContainer.OnMainCategoryChange -= OnMainCategoryChange;
        moreMoveCategoryContainer.OnHeadCategoryChange -= OnHeadCategoryChange;
        SearchBtn.onClick.RemoveListener(EnterSearchWindow);
        reloadBtn.onClick.RemoveListener(ReloadClick);
        // Moves the reload button back under this window if it was placed elsewhere.
        ReleaseReloadBtnPoss();
    }

    void EnterSearchWindow()
    {
        Singleton<WindowManager>.Instance.ShowPage(PageID.SEARCH);
        // Records this page as the one the search was entered from.
        SingletonMono<LormeroWindowsController>.Instance.EnterSearchPageId = PageID.MORE_MOVIE;
    }

    #region 实现IMarqueeDelegate接口
    public int GetMarqueeListCount()
    {
        return totalPage;
    }

    /// <summary>
    /// Builds the cell for one marquee position and requests its page asynchronously. Marquee
    /// indices start at 0 and pages at 1, so index 2 asks for pageStart 3. The callback fills the
    /// cell only when the reply's page index equals index + 1, so a reply for any other page leaves
    /// it untouched.
    /// </summary>
    public MarqueeCellBase GetMarqueeItem(MarqueeGroup group, int index)
    {
        CloudOnSchoolMarqueeCell targetCell = group.GetPrefabInstance(marqueeGroup.marqueeCellPrefab) as CloudOnSchoolMarqueeCell;
        // Moves the cell to the first position among its siblings.
        targetCell.transform.SetAsFirstSibling();
        if(currentCondition == null)
        {
            currentCondition = new ChannelSearchCondition();
        }
        targetCell.SetPage(index, totalPage);
        currentCondition.pageStart = index + 1;
        cloudOnSchoolBusiness.GetCategoryDataForPage(currentCondition, channelPageData =>
        {
            if (index + 1 == channelPageData.index)
            {
                List<ContentData> dataList = channelPageData.contentDatas;
                targetCell.SetData(dataList);
                targetCell.OnItemClick = OnItemClick;
            }
        });
        return targetCell;
    }
    #endregion

    /// <summary>
    /// Builds a playback source and opens the theatre page. For a logged-in user with a history row
    /// for this asset id, playback resumes from that row's seek time, episode id and name;
    /// otherwise it starts from the clicked item. The history query runs once as a check and again
    /// to read the value.
    /// </summary>
    void OnItemClick(ContentData data)
    {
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
            .SetSourceEnum(data.programTypeV2 == "LIVE" ? PlaySourceEnum.Live : PlaySourceEnum.HotRecommendation)
            .SetLocation(moreMoveCategoryContainer.Location)
            .SetSeekTime((int)seektime * 1000)
            .Save();
        Singleton<WindowManager>.Instance.ShowPage(PageID.THEATRE);
    }

    void OnGetPageCount(int pageCount)
    {
        // Called before the marquee reloads with the new count.
        SingletonMono<LormeroWindowsController>.Instance.UploadStartLoad();
        totalPage = pageCount;
        // Rebuilds the marquee from cell 0 with totalPage cells.
        marqueeGroup.ReloadMarquee(0);

    }

    void OnSearchConditionChange(ChannelSearchCondition condition)
    {
        currentCondition = condition;
        cloudOnSchoolBusiness.GetCategoryData(condition);
    }

    void OnGetCategoryData(ChannelCategoryData channelCategoryData)
    {
        moreMoveCategoryContainer.SetChannelCategoryData(channelCategoryData);
    }

    /// <summary>
    /// Clears the marquee and resets its cell position only when a different main category is
    /// picked, so picking the same one again keeps cellNum. For id "0010" the head-category group
    /// is cleared instead of fetched. An exposure statistic with the category's id and location is
    /// uploaded on every pick.
    /// </summary>
    void OnMainCategoryChange(MoreWonderfulLevelOnePageData data)
    {
        marqueeGroup.ClearMarquee();
        if (moreMoveCategoryContainer.mainCategoryID != data.id)
        {
            moreMoveCategoryContainer.mainCategoryID = data.id;
            marqueeGroup.cellNum = 0;
        }
        if (data.id != "0010")
        {
            cloudOnSchoolBusiness.GetHeadCategoryData(data.id, OnGetHeadCategoryData);
        }
        else
        {
            moreMoveCategoryContainer.headCategoryGroup.ClearGroup();
        }

        ExposeDataStatistic exposeDataStatistic = statisticBusiness.StartRecordStatisticEvent<ExposeDataStatistic, ExposeDataStatisticData>("EXPOSE_DATA_STATISTIC");
        ExposeDataStatisticData exposeData = new ExposeDataStatisticData();
        StatisticParams eventParams = new StatisticParams();
        eventParams.pageID = data.id;
        eventParams.location = data.loaction;
        exposeData.eventParams = eventParams;
        // A null or empty actionType keeps the default type of ExposeDataStatisticData.
        exposeData.type = string.IsNullOrEmpty(data.actionType) ? exposeData.type : data.actionType;
        statisticBusiness.UploadStatisticEvent<ExposeDataStatistic, ExposeDataStatisticData>(exposeDataStatistic, exposeData);
        Debug.Log("Cloud On School :" + data.id + "action type:" + data.actionType);
    }

    void OnGetMainCategoryData(List<MoreWonderfulLevelOnePageData> dataList)
    {
        moreMoveCategoryContainer.SetMainCategoryData(dataList);
    }

    void OnHeadCategoryChange(MoreWonderfulLevelTwoPageData data)
    {
        moreMoveCategoryContainer.headCategoryID = data.id;
        cloudOnSchoolBusiness.GetFirstLevelPageContent(data.id);
    }

    void OnGetHeadCategoryData(List<MoreWonderfulLevelTwoPageData> dataList)
    {
        moreMoveCategoryContainer.SetHeadCategoryData(dataList);
    }

    /// <summary>
    /// Only a reconnect does anything: it hides the tip and reloads the main categories, while a
    /// disconnect is ignored.
    /// </summary>
    void OnWifiChange(bool isConnect)
    {
        if (isConnect)
        {
            noNetTip.Hide();
            cloudOnSchoolBusiness.GetMainCategoryData(OnGetMainCategoryData);
        }
    }

    /// <summary>
    /// Rechecks Wi-Fi on each click: it shows the tip again while offline, otherwise it reloads the
    /// main categories.
    /// </summary>
    void ReloadClick()
    {
        if (!settingsBusiness.GetWifiState())
        {
            noNetTip.Show(settingsBusiness.ShowWifiSettings);
        }
        else
        {
            cloudOnSchoolBusiness.GetMainCategoryData(OnGetMainCategoryData);
        }
    }

    private int reloadBtnPosIndex = 5;
    /// <summary>
    /// Setting Transform.parent keeps the button's world position; the check skips the assignment
    /// when this window is already its parent.
    /// </summary>
    void ReleaseReloadBtnPoss()
    {
        if (reloadBtn.GetComponent<RectTransform>().parent != GetComponent<RectTransform>())
        {
            reloadBtn.GetComponent<RectTransform>().parent = GetComponent<RectTransform>();
        }
    }
}
