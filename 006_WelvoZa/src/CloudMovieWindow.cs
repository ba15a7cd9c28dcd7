/*
 * Drives a cloud movie page window. When shown, it hooks into the category container and the data
 * business, then loads the main categories if wifi is up. Choices flow down a chain: a main click
 * requests head categories, a head click requests first-level content, and a filter change
 * requests category data. The data business reports a page count through OnGetPageCount, and the
 * marquee reloads with that many cells; each cell requests its own page and fills itself when that
 * page arrives. Each event handler and button listener added in OnWindowShow is removed in
 * OnWindowHide, so the two methods must stay paired.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using IxvoRa.Class;

public class CloudMovieWindow : WindowBase, IMarqueeDelegate
{
    public const int ITEM_PER_CELL = 8;
    public MarqueeGroup marqueeGroup;
    public CloudMovieCategoryContainer cloudMovieCategoryContainer;
    public Button SearchBtn;
    public NoNetTip noNetTip;
    private CloudMovieDataBusiness cloudMovieDataBusiness;
    private SettingsBusiness settingsBusiness;
    /// <summary>
    /// The page count from the last OnGetPageCount, returned as the marquee list count.
    /// </summary>
    private int totalPage;
    /// <summary>
    /// The last condition from the container, shared by reference; GetMarqueeItem writes pageStart
    /// into it.
    /// </summary>
    private ChannelSearchCondition currentCondition;
    private LoginBusiness loginBusiness;
    private HistoryBusiness historyBusiness;
    private StatisticBusiness statisticBusiness;
    protected override void OnWindowShow()
    {
        gameObject.SetActive(true);
        if (null == cloudMovieDataBusiness)
        {
            cloudMovieDataBusiness = Singleton<BusinessManager>.Instance.GetBusiness<CloudMovieDataBusiness>(
                BusinessName.CloudMovieDataBusiness
            );
        }
        if (null == settingsBusiness)
        {
            settingsBusiness = Singleton<BusinessManager>.Instance.GetBusiness<SettingsBusiness>(BusinessName.SettingsBusiness);
        }
        if (null == loginBusiness)
        {
            loginBusiness = Singleton<BusinessManager>.Instance.GetBusiness<LoginBusiness>(BusinessName.LoginBusiness);
        }
        if (null == historyBusiness)
        {
            historyBusiness = Singleton<BusinessManager>.Instance.GetBusiness<HistoryBusiness>(BusinessName.HistoryBusiness);
        }
        if (null == statisticBusiness)
        {
            statisticBusiness = Singleton<BusinessManager>.Instance.GetBusiness<StatisticBusiness>(BusinessName.StatisticBusiness);
        }
        cloudMovieDataBusiness.OnGetPageCount += OnGetPageCount;
        settingsBusiness.OnWifiChange += OnWifiChange;
        cloudMovieCategoryContainer.OnSearchConditionChange += OnSearchConditionChange;
        SearchBtn.gameObject.SetActive(SingletonMono<LormeroWindowsController>.Instance.EnableSearch);
        SearchBtn.onClick.AddListener(EnterSearchWindow);
        cloudMovieCategoryContainer.OnMainCategoryChange += OnMainCategoryChange;
        cloudMovieCategoryContainer.OnHeadCategoryChange += OnHeadCategoryChange;
        marqueeGroup.SetMarqueeDelegate(this);
        noNetTip.Hide();
        // The container is initialised and categories are loaded only when the marquee has no
        // cells, so showing the window again keeps what is already loaded. Without wifi, a tip
        // offers the wifi settings, and OnWifiChange starts the load once a connection returns.
        if (marqueeGroup.isEmpty())
        {
            cloudMovieCategoryContainer.Init();
            if (!settingsBusiness.GetWifiState())
            {
                noNetTip.Show(settingsBusiness.ShowWifiSettings);
            }
            else
            {
                noNetTip.Hide();
                cloudMovieDataBusiness.GetMainCategoryData(OnGetMainCategoryData);
            }
        }
    }

    protected override void OnWindowHide()
    {
        gameObject.SetActive(false);
        cloudMovieDataBusiness.OnGetPageCount -= OnGetPageCount;
        settingsBusiness.OnWifiChange -= OnWifiChange;
        cloudMovieCategoryContainer.OnSearchConditionChange -= OnSearchConditionChange;
        cloudMovieCategoryContainer.OnMainCategoryChange -= OnMainCategoryChange;
        cloudMovieCategoryContainer.OnHeadCategoryChange -= OnHeadCategoryChange;
        SearchBtn.onClick.RemoveListener(EnterSearchWindow);
    }

    void EnterSearchWindow()
    {
        Singleton<WindowManager>.Instance.ShowPage(PageID.SEARCH);
        SingletonMono<LormeroWindowsController>.Instance.EnterSearchPageId = PageID.MORE_MOVIE;
    }

    public int GetMarqueeListCount()
    {
        return totalPage;
    }

    /// <summary>
    /// Builds the cell for a zero-based index and requests page index + 1 with the current filters.
    /// The reply is applied only if its index equals index + 1, so a late reply for some other page
    /// does not fill this cell. Example: index 2 shows "3/totalPage" and requests pageStart 3.
    /// </summary>
    public MarqueeCellBase GetMarqueeItem(MarqueeGroup group, int index)
    {
        CloudOnSchoolMarqueeCell cell = group.GetPrefabInstance(marqueeGroup.marqueeCellPrefab)
            as CloudOnSchoolMarqueeCell;
        cell.SetPage(index, totalPage);
        cell.transform.SetAsFirstSibling();
        // Before any filter change has arrived there is no condition yet, so a default one is
        // made.
        if (null == currentCondition)
        {
            currentCondition = new ChannelSearchCondition();
        }
        currentCondition.pageStart = index + 1;
        cloudMovieDataBusiness.GetCategoryDataForPage(
            currentCondition,
            channelPageData =>
            {
                if (index + 1 == channelPageData.index)
                {
                    List<ContentData> contentDatas = channelPageData.contentDatas;
                    cell.SetData(contentDatas);
                    cell.OnItemClick = OnItemClick;
                }
            }
        );
        return cell;
    }

    /// <summary>
    /// Without a login or a history entry for the item's assetId, playback starts at zero using the
    /// clicked item's id and name. With an entry, the stored time, episode id and name are used
    /// instead.
    /// </summary>
    void OnItemClick(ContentData data)
    {
        float seektime = 0;
        // 获取剧集ID
        string contId = data.id;
        string name = data.name;

        if (loginBusiness.IsLogin)
        {
            string userId = loginBusiness.SecondaryToken.userInfo.userId;
            string mId = data.assetId;
            string searchedString = historyBusiness.SeletDataSql(userId, "mId", mId, "history");
            if (null != searchedString)
            {
                // The stored value is parsed as seconds.
                seektime = float.Parse(historyBusiness.SeletDataSql(userId, "mId", mId, "history"));
                contId = historyBusiness.SeletEpisodeSql(userId, "mId", mId, "history");
                name = historyBusiness.SeletSqlData(userId, "mId", mId, "name", "name", "history");
            }
        }

        // Programs of type LIVE play as CloudTv and all others as CloudMore. The cast applies
        // before the multiply, so 12.7 seconds becomes 12 and then 12000.
        VideoSourceAdapter.Create()
            .SetAssetId(data.assetId)
            .SetContId(contId)
            .SetName(name)
            .SetSourceEnum((data.programTypeV2 == "LIVE") ? PlaySourceEnum.CloudTv : PlaySourceEnum.CloudMore)
            .SetLocation(cloudMovieCategoryContainer.Location)
            .SetSeekTime((int)seektime * 1000)
            .Save();

        Singleton<WindowManager>.Instance.ShowPage(PageID.THEATRE);
    }

    /// <summary>
    /// A new page count restarts the marquee from index 0 with that count.
    /// </summary>
    private void OnGetPageCount(int pageCount)
    {
        SingletonMono<LormeroWindowsController>.Instance.UploadStartLoad();
        totalPage = pageCount;
        marqueeGroup.ReloadMarquee(0);
    }

    /// <summary>
    /// Keeps the condition for later page requests and asks the data business for data that matches
    /// it.
    /// </summary>
    void OnSearchConditionChange(ChannelSearchCondition condition)
    {
        currentCondition = condition;
        cloudMovieDataBusiness.GetCategoryData(condition);
    }

    /// <summary>
    /// A new main id resets the marquee cell count and is stored so it is reselected on rebuild.
    /// The id "0010" gets no head-category request; the head row is cleared instead. In both cases
    /// an expose statistic carrying the page id and location is uploaded, using the item's
    /// actionType when it is not empty.
    /// </summary>
    void OnMainCategoryChange(MoreWonderfulLevelOnePageData data)
    {
        if (cloudMovieCategoryContainer.mainCategoryID != data.id)
        {
            cloudMovieCategoryContainer.mainCategoryID = data.id;
            marqueeGroup.cellNum = 0;
        }
        if ("0010" != data.id)
        {
            cloudMovieDataBusiness.GetHeadCategoryData(data.id, OnGetHeadCategoryData);
        }
        else
        {
            cloudMovieCategoryContainer.headCategoryGroup.ClearGroup();
        }
        //产品数据统计
        ExposeDataStatistic statistic = statisticBusiness.StartRecordStatisticEvent<ExposeDataStatistic, ExposeDataStatisticData>("EXPOSE_DATA_STATISTIC");
        ExposeDataStatisticData statisticData = new ExposeDataStatisticData();
        StatisticParams sa = new StatisticParams();
        sa.pageID = data.id;
        sa.location = data.loaction;
        statisticData.eventParams = sa;
        statisticData.type = string.IsNullOrEmpty(data.actionType) ? statisticData.type : data.actionType;
        statisticBusiness.UploadStatisticEvent<ExposeDataStatistic, ExposeDataStatisticData>(statistic, statisticData);
        Debug.Log("cloud movie :" + data.id + "action type:" + data.actionType);
    }

    void OnGetMainCategoryData(List<MoreWonderfulLevelOnePageData> dataList)
    {
        cloudMovieCategoryContainer.SetMainCategoryData(dataList);
    }

    /// <summary>
    /// Stores the id for reselection and requests first-level content for it.
    /// </summary>
    void OnHeadCategoryChange(MoreWonderfulLevelTwoPageData data)
    {
        cloudMovieCategoryContainer.headCategoryID = data.id;
        cloudMovieDataBusiness.GetFirstLevelPageContent(data.id);
    }

    void OnGetHeadCategoryData(List<MoreWonderfulLevelTwoPageData> dataList)
    {
        cloudMovieCategoryContainer.SetHeadCategoryData(dataList);
    }

    /// <summary>
    /// Only a reconnect causes any action: the tip is hidden and the main categories load again.
    /// </summary>
    void OnWifiChange(bool isConnect)
    {
        if (isConnect)
        {
            noNetTip.Hide();
            cloudMovieDataBusiness.GetMainCategoryData(OnGetMainCategoryData);
        }
    }
}
