/*
 * A filter window that narrows a content listing by channel, type, area, year and sort order, and
 * shows the results as pages in a marquee. Showing the window caches the business services, wires
 * the category container's events and the page-count callback, and on the first load requests the
 * channel types. Choosing a channel loads its filter categories, rebuilds the left, head and rank
 * groups, and requests page 1 of the content. The reported page count reloads the marquee, which
 * then pulls each page through GetMarqueeItem. Filter values live in the business object's
 * current* fields, which every content request reads back.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using IxvoRa.Class;
using MoreMovieMarqueeCell = CloudOnSchoolMarqueeCell;

public class MoreFilterWindow : WindowBase, IMarqueeDelegate {
    public const int ITEM_PER_CELL = 8;
    /// <summary>
    /// Filter categories (频道, 类型, 地区, 年代) from the last main-category load; head names are paired
    /// with these by index.
    /// </summary>
    private List<MoreWonderfulLevelOnePageData> LeftList = new List<MoreWonderfulLevelOnePageData>();
    public MarqueeGroup marqueeGroup;
    public MoreFilterCategoryContainer moreFilterCategoryContainer;
    public Button quitFilter;
    public Button reloadBtn;
    public Button SearchBtn;
    private MoreFilterBusiness moreFilterBusiness;
    private SettingsBusiness settingsBusiness;
    private LoginBusiness loginBusiness;
    private HistoryBusiness historyBusiness;
    private List<MoreFilterHeadPageData> headDataList = new List<MoreFilterHeadPageData>();
    private ChannelSearchCondition currentCondition;
    /// <summary>
    /// One entry per left category holding its last selected ID. It is rebuilt only while isFirst
    /// is set.
    /// </summary>
    private List<MoreFilterChannelData> channelItemList = new List<MoreFilterChannelData>();
    private int totalPage;
    private string currentChannel;
    private string currentName;
    private string currentVideoType;
    private string currentVideoArea;
    private string currentVideoYear;
    private string currentLeftName;
    /// <summary>
    /// Channel means clicks in the channel group switch the channel; Other means they set the
    /// filter named by currentLeftName.
    /// </summary>
    private LeftType leftType ;
    private bool isFirstRequest;
    /// <summary>
    /// True until the left group is built for the current channel; it gates clearing
    /// channelItemList and rebuilding the left group.
    /// </summary>
    private bool isFirst ;
    private string currentChannelName;
    /// <summary>
    /// countNum of the last chosen channel, which GetChannelData returns for 频道.
    /// </summary>
    private string channelCount;
    private string rankType;
    protected override void OnWindowShow()
    {
        gameObject.SetActive(true);
        // Services are looked up once and kept across later shows.
        if (moreFilterBusiness == null) {
            moreFilterBusiness = Singleton<BusinessManager>.Instance.GetBusiness<MoreFilterBusiness>(BusinessName.MoreFilterBussiness);
        }
        if (settingsBusiness == null)
        {
            settingsBusiness = Singleton<BusinessManager>.Instance.GetBusiness<SettingsBusiness>(BusinessName.SettingsBusiness);
        }

        if (loginBusiness == null)
        {
            loginBusiness = Singleton<BusinessManager>.Instance.GetBusiness<LoginBusiness>(BusinessName.LoginBusiness);
        }

        if (historyBusiness == null)
        {
            historyBusiness = Singleton<BusinessManager>.Instance.GetBusiness<HistoryBusiness>(BusinessName.HistoryBusiness);
        }

        marqueeGroup.SetMarqueeDelegate(this);
        // Each += here has a matching -= in OnWindowHide; without that, a second show would run
        // every handler twice per event.
        moreFilterCategoryContainer.OnMainCategoryChange += OnChannelCategoryChange;
        moreFilterCategoryContainer.OnLeftCategoryChange += OnLeftCategoryChange;
        moreFilterCategoryContainer.OnHeadCategoryChange += OnHeadCategoryChange;
        moreFilterCategoryContainer.OnRankCategoryChange += OnRankCategoryChange;
        moreFilterBusiness.OnGetPageCount += OnGetPageCount;
        quitFilter.onClick.AddListener(QuitFilterClick);
        SearchBtn.onClick.AddListener(EnterSearchWindow);
        // The button stays hidden when the controller is missing or search is disabled.
        SearchBtn.gameObject.SetActive(SingletonMono<LormeroWindowsController>.Instance?.EnableSearch == true);
		reloadBtn.onClick.AddListener(ReloadClick);
        SingletonMono<LormeroInputManager>.Instance?.RegistBackKey(BackKeyCode.Back, Singleton<WindowManager>.Instance.ReturnToPrevious);

        // An empty marquee means nothing has been loaded yet, so the channel-type request starts
        // here; otherwise the earlier results stay on screen.
        if (marqueeGroup.isEmpty()) {
            isFirst = true;
            SetReloadBtnPos(1);
            moreFilterCategoryContainer.Init();
            moreFilterBusiness.GetChannelTypeData(OnGetChannelCategoryData);
        }
    }

    void OnEnable()
    {
        if (!marqueeGroup.isEmpty())
            Reload();
    }

    /// <summary>
    /// Coming back from the player (previous page THEATRE) keeps the filters and the page;
    /// returning from any other page resets them through Release.
    /// </summary>
    void Reload()
    {
        if (Singleton<WindowManager>.Instance.PreviousPageID != PageID.THEATRE)
        {
           Release();
        }
    }

    protected override void OnWindowHide()
    {
        gameObject.SetActive(false);
        moreFilterCategoryContainer.OnMainCategoryChange -= OnChannelCategoryChange;
        moreFilterCategoryContainer.OnLeftCategoryChange -= OnLeftCategoryChange;
        moreFilterCategoryContainer.OnHeadCategoryChange -= OnHeadCategoryChange;
        moreFilterCategoryContainer.OnRankCategoryChange -= OnRankCategoryChange;
        moreFilterBusiness.OnGetPageCount -= OnGetPageCount;
        quitFilter.onClick.RemoveListener(QuitFilterClick);
        SearchBtn.onClick.RemoveListener(EnterSearchWindow);
        reloadBtn.onClick.RemoveListener(ReloadClick);
        // Moves the reload button back under this window after SetReloadBtnPos placed it in the
        // down menu.
        ReleaseReloadBtnPoss();

    }
    
    /// <summary>
    /// Pages are numbered from 1, so index 0 requests page 1 and index 1 requests page 2, which
    /// switches the business to SecondLevel. One currentCondition object is reused for every
    /// request. The callback fills the cell only when the returned page index equals index + 1, so
    /// a response for another page leaves this cell alone.
    /// </summary>
    public MarqueeCellBase GetMarqueeItem(MarqueeGroup group, int index)
    {
        MoreMovieMarqueeCell cell = group.GetPrefabInstance(marqueeGroup.marqueeCellPrefab) as MoreMovieMarqueeCell;
        cell.transform.SetAsFirstSibling();

        if (currentCondition == null)
            currentCondition = new ChannelSearchCondition();

        currentCondition.pageStart = index + 1;
        
        if(currentCondition.pageStart >= 2)
            moreFilterBusiness.currentCategoryType = CategoryType.SecondLevel;

        moreFilterBusiness.GetCategoryDataForPage(currentCondition,(channelPageData) =>
        {
            if (index + 1 == channelPageData.index)
            {
                List<ContentData> dataList= channelPageData.contentDatas;
                cell.SetData(dataList);
                cell.OnItemClick = OnItemClick;
            }
        });

        return cell;
    }

    /// <summary>
    /// A logged-in user with a history row for the assetId resumes that entry: the seek time,
    /// episode ID and name come from history instead of the item.
    /// </summary>
    private void OnItemClick(ContentData data)
    {
        float seekSec =0f;
        string ChartId = data.id;
        string PlayName = data.name;
        if (loginBusiness.IsLogin)
        {
            string userID = loginBusiness.SecondaryToken.userInfo.userId;
            string mId = data.assetId;
            // A null lookup means there is no history, and the item's own ID and name are kept.
            if (historyBusiness.SeletDataSql(userID, "mId", mId, "history") != null)
            {
                seekSec = float.Parse(historyBusiness.SeletDataSql(userID, "mId", mId, "history"));
                ChartId = historyBusiness.SeletEpisodeSql(userID, "mId", mId, "history");
                PlayName = historyBusiness.SeletSqlData(userID, "mId", mId, "name", "name", "history");
            }
        }
        // The cast applies before the multiply, so a stored "12.7" gives seekSec 12.7, then 12,
        // then 12000 ms. A non-numeric stored value makes float.Parse throw.
        VideoSourceAdapter.Create()
           .SetAssetId(data.assetId)
            .SetContId(ChartId)
            .SetName(PlayName) //因为观看历史时间保存在本地，播放器的list中没有保存该信息，这样做是为了跳转到播放器后正确显示时间
           .SetSourceEnum(data.programTypeV2 == "LIVE" ? PlaySourceEnum.LIVE : PlaySourceEnum.VOD)
            .SetSeekTime((int)seekSec * 1000)
           .Save();
        Singleton<WindowManager>.Instance.ShowPage(PageID.THEATRE);
    }
    /// <summary>
    /// 获取主分类数据
    /// </summary>
    private void OnGetChannelCategoryData(List<MoreWonderfulLevelOnePageData> dataList) {
        moreFilterCategoryContainer.SetChannelCategoryData(dataList);
    }
    /// <summary>
    /// 获取类型、地区、年代、排序类型数据
    /// </summary>
    private void OnGetLeftCategoryData(List<MoreWonderfulLevelOnePageData> dataList)
    {
        // Values for a non-channel left category are shown in the channel group, so that one group
        // lists either channels or the chosen filter's values.
        moreFilterCategoryContainer.SetChannelCategoryData(dataList);
    }
    /// <summary>
    /// 获取排序类型组数据
    /// </summary>
    private void OnGetRankCategoryData(List<MoreWonderfulLevelOnePageData> dataList)
    {
        moreFilterCategoryContainer.SetRankCategoryData(dataList);
    }
    /// <summary>
    /// Reads the channel display type, pack, media shape and mediaChu from the first entry, so the
    /// list must not be empty. Only the four filter names go to the left group, and the presence of
    /// 排序类型 decides whether the rank group is shown.
    /// </summary>
    private void OnGetMainCategoryData(List<MoreWonderfulLevelOnePageData> dataList)
    {
        bool isRanked = false;
        List<MoreWonderfulLevelOnePageData> list1 = new List<MoreWonderfulLevelOnePageData>();
        currentChannel = dataList[0].contDisplayType;
        moreFilterBusiness.currentChannel = currentChannel;
        moreFilterBusiness.currentPackId = dataList[0].packId;
        moreFilterBusiness.currentMediaShape = dataList[0].mediaShape;
        moreFilterBusiness.currentMediaChu = dataList[0].mediaChu;
        List<string> headName = new List<string>();
        if (isFirst)
        {
            channelItemList.Clear();
        }
        for (int i = 0; i < dataList.Count; i++) {
            if (dataList[i].name == "频道" || dataList[i].name == "类型" || dataList[i].name == "地区" || dataList[i].name == "年代")
            {
                list1.Add(dataList[i]);
                if (isFirst)
                {
                    MoreFilterChannelData moreFilterChannelData = new MoreFilterChannelData();
                    moreFilterChannelData.leftName = dataList[i].name;
                    channelItemList.Add(moreFilterChannelData);
                }
            }
            else if (dataList[i].name == "排序类型")
            {
                isRanked = true;
            }

        }
        if (isFirst) {
            moreFilterCategoryContainer.SetLeftCategoryData(list1);
        }

        LeftList = list1;
        headName = SetHeadData();

        moreFilterCategoryContainer.SetHeadCategoryData(GetPageName(headName));
        // A stored rankType of "2" becomes rankCategoryID "3" before the rank data is requested,
        // so the rebuilt rank group selects the entry with countNum 3. A null or empty rankType is
        // passed on unchanged and starts on the first button.
        if (isRanked) {
            string rankId = rankType;
            if(rankType!=null && !string.IsNullOrEmpty(rankType))
            {
                rankId = (int.Parse(rankType) + 1).ToString();
            }
            moreFilterCategoryContainer.rankCategoryID = rankId;
            moreFilterCategoryContainer.rankCategeryGroup.gameObject.SetActive(true);
            moreFilterBusiness.GetLeftTypeData(dataList[0].id, "排序类型",OnGetRankCategoryData);
        }
        else {
            moreFilterCategoryContainer.rankCategeryGroup.gameObject.SetActive(false);
        }
        // Requests page 1 with every current filter; the resulting page count arrives through
        // OnGetPageCount.
        moreFilterBusiness.GetFirstLevelPageContent(dataList[0].id, currentChannel, moreFilterBusiness.currentVideoType, moreFilterBusiness.currentVideoArea, moreFilterBusiness.currentVideoYear, moreFilterBusiness.currentPackId,moreFilterBusiness.currentMediaShape,moreFilterBusiness.currentMediaChu,moreFilterBusiness.currentRankType,"1");
    }

    /// <summary>
    /// In channel mode, choosing a new channel name clears all filters and the sort, takes the pack
    /// and media fields from the chosen item, sets isFirst so the left group is rebuilt, and
    /// reloads the categories. Choosing the same name reloads without clearing. In other modes, the
    /// clicked entry sets the filter named by currentLeftName, and a name containing 全部 clears that
    /// filter to null.
    /// </summary>
    private void OnChannelCategoryChange(MoreWonderfulLevelOnePageData data){
        if (leftType == LeftType.Channel)
        {
            if (currentName != data.name)
            {
                currentName = data.name;
                moreFilterCategoryContainer.headCategoryGroup.ClearGroup();
                moreFilterBusiness.currentRankType =null;
                moreFilterBusiness.currentVideoArea = null;
                moreFilterBusiness.currentVideoType = null;
                moreFilterBusiness.currentVideoYear = null;
                moreFilterBusiness.currentPackId = data.packId;
                moreFilterBusiness.currentMediaShape = data.mediaShape;
                moreFilterBusiness.currentMediaChu = data.mediaChu;
                rankType = null;
                isFirst = true;
            }
            moreFilterBusiness.GetMainCategoryData(data.id, OnGetMainCategoryData);

        } else {
            if (currentLeftName == "类型")
            {
                moreFilterBusiness.currentVideoType = data.name;
                if (data.name.Contains("全部"))
                {
                    moreFilterBusiness.currentVideoType = null;
                }
            }
            else if (currentLeftName == "地区")
            {
                moreFilterBusiness.currentVideoArea = data.name;
                if (data.name.Contains("全部"))
                {
                    moreFilterBusiness.currentVideoArea =null;
                }
            }
            else if (currentLeftName == "年代")
            {
                moreFilterBusiness.currentVideoYear = data.name;
                if (data.name.Contains("全部"))
                {
                    moreFilterBusiness.currentVideoYear =null;
                }
            }
            moreFilterBusiness.currentChannel = currentChannel;
            List<string> headName = new List<string>();
            headName = SetHeadData();
            moreFilterCategoryContainer.SetHeadCategoryData(GetPageName(headName));

            moreFilterBusiness.GetFirstLevelPageContent(data.id, currentChannel, moreFilterBusiness.currentVideoType, moreFilterBusiness.currentVideoArea, moreFilterBusiness.currentVideoYear,moreFilterBusiness.currentPackId, moreFilterBusiness.currentMediaShape,moreFilterBusiness.currentMediaChu,moreFilterBusiness.currentRankType,"1");
        }
        // Records the chosen countNum under the current left category so GetChannelData can
        // reselect it when the user comes back to that category.
        SetChannelData(data.countNum.ToString());
        currentChannelName = data.name;
    }

    private void OnLeftCategoryChange(MoreWonderfulLevelOnePageData data) {
        // Stored before the data arrives, so the rebuilt channel group reselects that category's
        // earlier choice.
        moreFilterCategoryContainer.channelCategoryID = GetChannelData(data.name);
        moreFilterBusiness.ID = data.id;
        currentLeftName = data.name;
        if (data.name != "频道") {
            moreFilterBusiness.GetLeftTypeData(data.id, data.name, OnGetLeftCategoryData);
            leftType = LeftType.Other;
        } else {
            // Switching back to 频道 reloads the channel list; clicking 频道 again while already in
            // channel mode requests nothing.
            if (leftType != LeftType.Channel)
            {
                leftType = LeftType.Channel;
                isFirst = false;
                moreFilterCategoryContainer.Init();
                moreFilterCategoryContainer.channelCategoryID = GetChannelData(data.name);
                moreFilterBusiness.GetChannelTypeData(OnGetChannelCategoryData);
            }
        }
        // Cleared after every left click, so later main-category loads keep the left group unless
        // a channel change sets the flag again.
        isFirst = false;
    }

    /// <summary>
    /// A head button removes its filter: it clears the matching business value, rebuilds the head
    /// row, resets the selection and reloads page 1. Heads for 频道 cannot be removed.
    /// </summary>
    private void OnHeadCategoryChange(MoreFilterHeadPageData data) {
        MoreWonderfulLevelOnePageData temp = new MoreWonderfulLevelOnePageData();

        if (data.pageId == "频道") {
            return;
        }
        if (data.pageId == "类型")
        {
            moreFilterBusiness.currentVideoType = null;
            temp.name = "全部类型";
        }
        else if (data.pageId == "地区")
        {
            moreFilterBusiness.currentVideoArea = null;
            temp.name = "全部地区";
        }
        else if (data.pageId == "年代")
        {
            moreFilterBusiness.currentVideoYear = null;
            temp.name = "全部年份";
        }
        List<string> headName = new List<string>();
        headName = SetHeadData();
        moreFilterCategoryContainer.SetHeadCategoryData(GetPageName(headName));
        // If the removed filter is the one shown in the channel group, its first button is
        // selected. Otherwise its stored ID is set to "", so returning to that category starts on
        // the first button.
        if (data.pageId == currentLeftName)
        {
            moreFilterCategoryContainer.channelCategoryGroup.SelectDefaultButton(0);
        }
        else {
            SetChannelData("",data.pageId);
        }
        moreFilterBusiness.GetFirstLevelPageContent(moreFilterBusiness.ID, currentChannel, moreFilterBusiness.currentVideoType, moreFilterBusiness.currentVideoArea, moreFilterBusiness.currentVideoYear, moreFilterBusiness.currentPackId,moreFilterBusiness.currentMediaShape,moreFilterBusiness.currentMediaChu,moreFilterBusiness.currentRankType,"1");

    }

    private void OnRankCategoryChange(MoreWonderfulLevelOnePageData data)
    {
        rankType = data.key;
        moreFilterBusiness.currentRankType = rankType;
        moreFilterBusiness.GetFirstLevelPageContent(moreFilterBusiness.ID, currentChannel, moreFilterBusiness.currentVideoType,moreFilterBusiness.currentVideoArea,moreFilterBusiness.currentVideoYear, moreFilterBusiness.currentPackId,moreFilterBusiness.currentMediaShape,moreFilterBusiness.currentMediaChu,moreFilterBusiness.currentRankType,"1");
    }

    public int GetMarqueeListCount()
    {
        return totalPage;
    }

    private void OnWifiChange(bool isConnect)
    {
        if(isConnect)
        {
            Release();
        }
    }

    /// <summary>
    /// Stored for GetMarqueeListCount, then the marquee restarts from its first page.
    /// </summary>
    void OnGetPageCount(int pageCount)
    {
        totalPage = pageCount;
        marqueeGroup.ReloadMarquee(0);
    }
    /// <summary>
    /// 头部数据控制器
    /// </summary>
    List<MoreFilterHeadPageData> GetPageName(List<string> name) {
        List<MoreFilterHeadPageData> dataList = new List<MoreFilterHeadPageData>();
        for (int i = 0; name != null && i < name.Count; i++) {
            if (name[i] != null)
            {
                MoreFilterHeadPageData temp = new MoreFilterHeadPageData();
                temp.name = name[i];
                temp.pageId = LeftList[i].name;
                dataList.Add(temp);
            }
        }
        return dataList;
    }
    void QuitFilterClick() {
        // The app (no MORE_MOVIE page) goes back to the page below; the launcher shows MORE_MOVIE.
        if (!Singleton<WindowManager>.Instance.IsLauncherMode) { Singleton<WindowManager>.Instance.ReturnToPrevious(); return; }
        Singleton<WindowManager>.Instance.ShowPage(PageID.MORE_MOVIE);
    }
    void EnterSearchWindow()
    {
        Singleton<WindowManager>.Instance.ShowPage(PageID.SEARCH);
        // Records MOREFILTER as the page the search window belongs to.
        SingletonMono<LormeroWindowsController>.Instance.EnterSearchPageId = PageID.MOREFILTER;
    }

    void ReloadClick()
    {
        Release();
    }
    /// <summary>
    /// Gives one entry per LeftList item: the channel name or the current filter value, where null
    /// means no filter. An empty LeftList returns null, which GetPageName turns into an empty head
    /// list.
    /// </summary>
    List<string> SetHeadData() {
        if (LeftList.Count <= 0)
        {
            return null;
        }
        List<string> temp = new List<string>();
        for (int i = 0; i < LeftList.Count; i++)
        {
            if (LeftList[i].name == "频道")
            {
                temp.Add(currentName);
            }
            else if (LeftList[i].name == "类型")
            {
                temp.Add(moreFilterBusiness.currentVideoType);
            }
            else if (LeftList[i].name == "地区")
            {
                temp.Add(moreFilterBusiness.currentVideoArea);
            }
            else if (LeftList[i].name == "年代")
            {
                temp.Add(moreFilterBusiness.currentVideoYear);
            }
        }
        return temp;
    }

    /// <summary>
    /// Writes num into the entry for leftName, or for the current left category when leftName is
    /// omitted. For 频道 it also updates channelCount.
    /// </summary>
    void SetChannelData(string num,string leftName = null)
    {
        string key = null;
        if (leftName != null)
        {
            key = leftName;
        }
        else {
            key = currentLeftName;
        }
        for (int i = 0; i < channelItemList.Count; i++)
        {
            if (channelItemList[i].leftName ==key )
            {
                channelItemList[i].Id = num;
                if (key == "频道") {
                    channelCount = num;
                }
            }

        }
    }
    /// <summary>
    /// For 频道 the result is the channel count; other names return their stored selection.
    /// </summary>
    string GetChannelData(string name)
    {
        // When several entries match, the last one wins. An unknown name returns null, which makes
        // the channel group start on its first button.
        string temp = null;
        for (int i = 0; i < channelItemList.Count; i++)
        {
            if (channelItemList[i].leftName == name)
            {
                temp = channelItemList[i].Id;
            }
            if (channelItemList[i].leftName == "频道" && name == "频道")
            {
                temp = channelCount;
            }
        }

        return temp;
    }

    /// <summary>
    /// Resets to channel mode with no selection and empty stored IDs, so the rebuilt groups start
    /// on their first buttons, then requests the channel types again. The business filter fields
    /// are cleared later, because the null currentName makes the next channel choice count as new.
    /// </summary>
    void Release() {
        isFirst = true;
        leftType = LeftType.Channel;
        currentName = null;
		moreFilterCategoryContainer.channelCategoryID = "";
        moreFilterCategoryContainer.rankCategoryID = "";
        moreFilterBusiness.GetChannelTypeData(OnGetChannelCategoryData);
    }
    /// <summary>
    /// Reparents the reload button under down-menu button num at zero offset. It is skipped when
    /// the controller or that button is missing.
    /// </summary>
    private void SetReloadBtnPos(int num)
    {
        if (SingletonMono<LormeroWindowsController>.Instance?.downMenuGroup.groupBtns[num])
        {
            reloadBtn.GetComponent<RectTransform>().parent = SingletonMono<LormeroWindowsController>.Instance.downMenuGroup.groupBtns[num].GetComponent<RectTransform>();
            reloadBtn.GetComponent<RectTransform>().localPosition = Vector3.zero;
        }
    }

    private void ReleaseReloadBtnPoss()
    {
        if (reloadBtn.GetComponent<RectTransform>().parent != GetComponent<RectTransform>())
        {
            reloadBtn.GetComponent<RectTransform>().parent = GetComponent<RectTransform>();
        }
    }
}
