/*
 * Drives the watch-history tab of UserVideoWindow, acting both as the window's state and as the
 * data source of the history MarqueeGroup. On entry it shows the history group, subscribes to the
 * page-count event and requests page 0, unless no login token exists. The count reply stores
 * totalCount and reloads the group. The group then asks GetMarqueeListCount for the page count and
 * GetMarqueeItem for each cell, and each cell is filled later, when the request for its page
 * answers. Clicking an item turns its HistoryData into a VideoSource chosen by source type and
 * opens the theatre page.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using IxvoRa.Class;

public class HistoryVideoState : IState<UserVideoWindow>, IMarqueeDelegate
{
    public MarqueeGroup historyMarqueeGroup;

    private HistoryBusiness historyBusiness;
    private LoginBusiness loginBusiness;
    private LivingBusiness livingBusiness;
    /// <summary>
    /// Entries per marquee page, used to turn the entry count into a page count.
    /// </summary>
    private const int ITEM_PER_CELL = 10;

    private int totalCount;
    private Button editorBtn;
    private Button allSelectBtn;
    private Button cancelSelectBtn;
    private Button deleteBtn;
    public UserVideoWindow StateReference { get; set; }
    public MarqueeCellBase GetMarqueeItem(MarqueeGroup group, int index)
    {
        HistoryMarqueeCell historyMarqueeCell = group.GetPrefabInstance(group.marqueeCellPrefab) as HistoryMarqueeCell;
        // The cell is returned empty at once and filled asynchronously; the index check drops
        // replies that belong to a different page.
        historyBusiness.GetHistoryData(index, (string result, int responseIndex) =>
        {
            if (index == responseIndex)
            {
                HistoryResponseData historyResponseData = JsonUtility.FromJson<HistoryResponseData>(result);
                if (historyResponseData.code == 200)
                {
                    HistoryResponseBodyData historyResponseBodyData = historyResponseData.body;
                    // Only HTTP code 200 together with body resultCode "0000" fills the cell; any
                    // other reply leaves it empty.
                    if (historyResponseBodyData.resultCode == "0000")
                    {
                        List<HistoryPHListData> phidList = historyResponseBodyData.PHList;
                        List<HistoryData> dataSource = new List<HistoryData>();
                        for (int i = 0; i < phidList.Count; i++)
                        {
                            HistoryData historyData = new HistoryData();
                            historyData.contId = phidList[i].contId;
                            historyData.contName = phidList[i].contName;
                            historyData.currTime = phidList[i].currTime;
                            historyData.mId = phidList[i].mId;
                            historyData.updateTime = phidList[i].updateTime;
                            // Uses the h5pics thumbnail when present and falls back to the item's
                            // own lowResolutionH when that is null or empty.
                            historyData.lowResolutionV = string.IsNullOrEmpty(phidList[i].h5pics.lowResolutionH) ? phidList[i].lowResolutionH : phidList[i].h5pics.lowResolutionH;
                            dataSource.Add(historyData);
                            historyData.totalTime = phidList[i].totalTime;
                            historyData.sourceType = phidList[i].sourceType;
                        }
                        historyMarqueeCell.SetData(dataSource, this);
                        // The cell routes its item clicks back to OnHistoryItemClick.
                        historyMarqueeCell.OnItemClick = OnHistoryItemClick;
                    }
                }
            }
        });
        return historyMarqueeCell;
    }
    public int GetMarqueeListCount()
    {
        // Rounds up so a partial page still gets a cell: 23 entries give 3 pages, and 0 entries
        // give 0.
        return Mathf.CeilToInt((float)totalCount / ITEM_PER_CELL);
    }

    private void OnGetHistoryDataCount(int result)
    {
        // Unsubscribes itself, so each subscription handles one count reply; ReloadHistory
        // subscribes again before asking.
        historyBusiness.OnGetHistoryPageCount -= OnGetHistoryDataCount;
        totalCount = result;
        historyMarqueeGroup.ReloadMarquee();
    }

    public void OnStateBreathe()
    {
    }

    public void OnStateEnter()
    {
        if (livingBusiness == null) { livingBusiness = Singleton<BusinessManager>.Instance.GetBusiness<LivingBusiness>(BusinessName.LivingBusiness); }
        if (historyBusiness == null) { historyBusiness = Singleton<BusinessManager>.Instance.GetBusiness<HistoryBusiness>(BusinessName.HistoryBusiness); }
        if (loginBusiness == null) { loginBusiness = Singleton<BusinessManager>.Instance.GetBusiness<LoginBusiness>(BusinessName.LoginBusiness); }
        StateReference.PageNumInfo.SetActive(false);
        StateReference.historyMarqueeGroup.gameObject.SetActive(true);
        StateReference.UserPlayVideoGroup.gameObject.SetActive(false);

        // The group reference is taken from the window on every entry, and the delegate is set
        // before any request so that the reload finds it.
        historyMarqueeGroup = StateReference.historyMarqueeGroup;
        historyMarqueeGroup.SetMarqueeDelegate(this);

        historyBusiness.OnGetHistoryPageCount += OnGetHistoryDataCount;
        // Without a SecondaryToken the user sees a login-prompt toast, the list is cleared and no
        // request is sent.
        if (loginBusiness.SecondaryToken == null) { Singleton<WindowManager>.Instance.ShowToast("请先登录"); historyMarqueeGroup.ClearMarquee(); return; }
        historyBusiness.GetHistoryData(0);
    }
    public void ReloadHistory()
    {
        // Used after a deletion: it subscribes first, then re-requests page 0 so the new count
        // rebuilds the list.
        historyBusiness.OnGetHistoryPageCount += OnGetHistoryDataCount;
        historyBusiness.GetHistoryData(0);
    }
    public void OnStateExit()
    {
        // Clears the cells before hiding, so the next entry starts from an empty list.
        historyMarqueeGroup.ClearMarquee();
        StateReference.historyMarqueeGroup.gameObject.SetActive(false);
        StateReference.UserPlayVideoGroup.gameObject.SetActive(false);
    }

    private void OnHistoryItemClick(HistoryData data)
    {
        VideoSource video = VideoSourceAdapter.Create();
        switch (data.sourceType)
        {
            case "LIVEBRIADCAST":

                // Live channels play by content id and name only, with no seek time.
                video.SetContId(data.contId.ToString()).SetName(data.contName).SetSourceEnum(PlaySourceEnum.TVChannelUndefine).Save();
                Singleton<WindowManager>.Instance.ShowPage(PageID.THEATRE);
                break;
            case "LIVEMATCH":
                Debug.Log(data.contId);
                livingBusiness.GetMgdbIdInfoData(data.contId.ToString(), (MgdbIdInfo mgdb_data) =>
                {
                    Debug.Log("ProgramDev:" + data.contId.ToString() + " " + mgdb_data.pId + " " + mgdb_data.mgdbId);
                    long timeStampLong_Miliseconds = CommonUtils.GetTimeStampMiliseconds();
                    // Both times are in milliseconds; a match whose start still lies ahead only
                    // shows a toast and does not open the theatre.
                    if (mgdb_data.startTime > timeStampLong_Miliseconds)
                    {
                        Singleton<WindowManager>.Instance.ShowToast("该节目未开始");
                        return;
                    }
                    // Match playback uses the pId and mgdbId from the lookup, not the history
                    // contId.
                    video.SetContId(mgdb_data.pId).SetMgdbId(mgdb_data.mgdbId).SetSourceEnum(PlaySourceEnum.MatchUndefine).Save();
                    Singleton<WindowManager>.Instance.ShowPage(PageID.THEATRE);
                });
                break;
            default:
                // Covers every other sourceType, including null. The watched position is
                // multiplied by 1000, so 90 seeks to 90000.
                video.SetSourceEnum(PlaySourceEnum.Online)
                     .SetAssetId(data.mId.ToString())
                     .SetContId(data.contId.ToString())
                     .SetName(data.contName)
                     .SetSeekTime(data.currTime * 1000).Save();
                Singleton<WindowManager>.Instance.ShowPage(PageID.THEATRE);
                break;
        }
    }

}
