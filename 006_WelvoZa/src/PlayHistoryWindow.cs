/*
 * Shows play history in a recycled scroll list grouped into today, the seven days before, and
 * earlier, with pull-to-refresh, paged load-more, multi-select deletion and tap-to-play.
 * GetHistoryData fetches pages of 20. GetHistoryDataSuccess uses pullDownState and editor to
 * decide whether results replace or extend the three bucket lists, then CloneItem rebuilds
 * historyDataList as header rows plus bucket entries and reloads the scroller. The scroller
 * callbacks read historyDataList and treat any entry with a non-empty category as a header. The
 * edit buttons move editor between its states and fill deleteHistoryCellList, which DeleteHistory
 * removes locally before the server delete and a refetch.
 */
using WelvoZa;
using WelvoZa.NetWork;
using IxvoRa.Class;
using IxvoRa.UI.PullRefresh;
using LormeroHeader = SpecialAnimHeader;
using LorroLin;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public partial class PlayHistoryWindow : HistoryWindowBase<PlayHistory>, IHistoryWindow, IPullRefreshEvent, ILoadMoreEvent
{
    // API分页偏移，规避重复数据。
    private int lastStart = 0;

    // 顶部区域留白，用来计算Item功能滑入滑出。
    private const float topSpaceing = 40 + 136;

    /// <summary>
    /// Entries created today. This list and the two below each feed one section; CloneItem fills
    /// them, and they are used by select-all, header cleanup and the selectable-count check.
    /// </summary>
    private List<PlayHistory> theDayHistory = new List<PlayHistory>();

    /// <summary>
    /// Entries from the seven days before today.
    /// </summary>
    private List<PlayHistory> theSevenHistory = new List<PlayHistory>();

    /// <summary>
    /// Entries older than the seven-day window.
    /// </summary>
    private List<PlayHistory> theMoreHistory = new List<PlayHistory>();

    public Button backBtn;

    public Button editorBtn;

    public Button cancleBtn;

    public Button deleteAllBtn;

    public Button selectAllBtn;

    public Button noNetRefreshButton;

    public GameObject noTips;

    public GameObject EditorGroup;

    public GameObject noNetObj;

    /// <summary>
    /// Current select-all toggle; OnSelectAllBtnClick flips it and RefreshSelectAllBtnState
    /// re-derives it from the selection count.
    /// </summary>
    private bool isSelectAllForward = false;

    /// <summary>
    /// Base colour of the delete label, captured in UIObjectInit and DeletInit, so its alpha can be
    /// set to 0.4 when nothing is selected and to 1 otherwise.
    /// </summary>
    private Color defaulColor;

    //滑动删除提示框，要复用的
    public DoubleBtnDialog DoubleBtnDialog;

    public SingleBtnDialog SingleBtnDialog;

    /// <summary>
    /// Its tips text is cleared whenever pull gestures are disabled.
    /// </summary>
    public ClassicFooter HistoryFooter;

    /// <summary>
    /// Its frame animation is hidden whenever pull gestures are disabled.
    /// </summary>
    public LormeroHeader HistoryHeader;

    #region Window级生命周期

    /// <summary>
    /// Init resets the page and starts the first fetch. The wifi observer added here is removed in
    /// OnWindowHide under the same message name, and this window becomes the pull view's refresh
    /// and load-more handler.
    /// </summary>
    protected override void OnWindowShow()
    {
        base.OnWindowShow();
        Init();
        SingletonSuperMono<NotificationCenter>.Instance.AddObsever("Changed_state_wifi_PBRequest", OnWifiChange);
        pullRefreshView.PullRefreshEvent = this;
        pullRefreshView.LoadMoreEvent = this;
    }

    /// <summary>
    /// Undoes OnWindowShow: button listeners are removed, recycled cells are cleared, the list
    /// layout returns to non-edit mode and the delete dialog is closed.
    /// </summary>
    protected override void OnWindowHide()
    {
        base.OnWindowHide();
        OnRelease();
        scroller?.ClearAll();
        GC.Collect();
        SetScrollRectTransform(false);
        DoubleBtnDialog?.HideDialog();
        SingletonSuperMono<NotificationCenter>.Instance?.RemoveObsever("Changed_state_wifi_PBRequest", OnWifiChange);
    }

    public override bool OnBackPressed()
    {
        // Returning true consumes the back press, so an open delete dialog closes instead of the
        // window leaving.
        if (DoubleBtnDialog.gameObject.activeSelf)
        {
            DoubleBtnDialog?.HideDialog();
            return true;
        }
        return base.OnBackPressed();
    }

    #endregion


    #region 页面初始化

    /// <summary>
    /// PageInit clears the buckets and UI state, listeners are registered, and then the first page
    /// at offset 0 is requested.
    /// </summary>
    public override void Init()
    {
        base.Init();
        PageInit();
        gameObject.SetActive(true);
        RegisterBtnEvent();
        GetHistoryData();
    }

    #endregion

    #region ScrollView

    protected override void CloneItem(List<PlayHistory> histories)
    {
        if (histories != null && histories.Count > 0)
        {
            for (int i = 0; i < histories.Count; i++)
            {
                // Each createTime string is parsed and turned into a timestamp, then placed in the
                // first bucket whose range it falls in. During load-more the buckets are not
                // cleared, so a new page is appended to entries already bucketed.
                int now = CommonUtils.GetTimeStamp(Convert.ToDateTime(histories[i].createTime));
                if (IsTodayDateHistory(now))
                {
                    theDayHistory.Add(histories[i]);
                }
                else if (IsSevenDateHistory(now))
                {
                    theSevenHistory.Add(histories[i]);
                }
                else if (IsMoreDateHistory(now))
                {
                    theMoreHistory.Add(histories[i]);
                }
            }

            MGPLogger.LogInfo("dev 今天的观看记录有{0}条--7天内的观看记录有{1}条--更早的观看记录有{2}条", theDayHistory.Count, theSevenHistory.Count, theMoreHistory.Count);

            // The list is rebuilt as header then entries, in the order today, seven days, earlier,
            // and an empty bucket gets no header. The dataIndex values 1, 2 and 3 are what
            // DeleteHistory looks up to drop a header once its bucket empties.
            historyDataList.Clear();

            if (theDayHistory.Count > 0)
            {
                HeaderData headerData = new HeaderData()
                {
                    dataIndex = 1,
                    category = "今天"
                };
                historyDataList.Add(headerData);

                historyDataList.AddRange(theDayHistory);
            }

            if (theSevenHistory.Count > 0)
            {
                HeaderData headerData = new HeaderData()
                {
                    dataIndex = 2,
                    category = "7天内"
                };
                historyDataList.Add(headerData);

                historyDataList.AddRange(theSevenHistory);
            }

            if (theMoreHistory.Count > 0)
            {
                HeaderData headerData = new HeaderData()
                {
                    dataIndex = 3,
                    category = "更早"
                };
                historyDataList.Add(headerData);

                historyDataList.AddRange(theMoreHistory);
            }

            // The position is saved and restored around ReloadData so the list stays where the
            // user was. After deletions in edit mode it moves up 158 per deleted item: for example
            // 500 with 3 deleted gives 500 - 474 = 26. Anything below 0.0001 becomes 0.
            float saveScroll = scroller.ScrollPosition;
            if (editor == EditorState.EDITTING || editor == EditorState.CANCLEAll)
            {
                //删除刷新时，如果当前滚动位置在列表底部M个Item，则可能出现先刷新会复用Cell导致一瞬间刷新为0位置
                saveScroll -= (deletCountTemp * 158);
                if (saveScroll < 0.0001)
                {
                    saveScroll = 0;
                }
                deletCountTemp = 0;
            }
            scroller.ReloadData();
            scroller.ScrollPosition = saveScroll;
        }
        // Runs even for null or empty input, so an empty first page shows the no-data tip; the
        // count includes header rows.
        CheckPageInfo(historyDataList.Count);
    }

    /// <summary>
    /// Header rows are 32 high. Every other row takes the height of the item prefab's icon rect,
    /// read from the prefab rather than from a live cell.
    /// </summary>
    public override float GetCellViewSize(EnhancedUI.EnhancedScroller.EnhancedScroller scroller, int dataIndex)
    {
        if (!string.IsNullOrEmpty(historyDataList[dataIndex].category))
        {
            return 32;
        }
        return cellViewPrefab.GetComponent<PlayHistoryMarqueeItem>().Icon.GetComponent<RectTransform>().rect.height;
    }

    /// <summary>
    /// Takes the header or item prefab from the recycled pool, using the same category test as
    /// GetCellViewSize. It resets the cell's and its parent's anchored position to zero, then binds
    /// the entry together with this window and OnItemClick.
    /// </summary>
    public override EnhancedUI.EnhancedScroller.EnhancedScrollerCellView GetCellView(EnhancedUI.EnhancedScroller.EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        CellView cellView = null;
        if (!string.IsNullOrEmpty(historyDataList[dataIndex].category))
        {
            cellView = scroller.GetCellView(headerCellViewPrefab) as CellViewHeader;
            if (cellView != null)
            {
                cellView.name = "[Header]" + historyDataList[dataIndex].category;
            }
        }
        else
        {
            EnhancedUI.EnhancedScroller.EnhancedScrollerCellView itemView = scroller.GetCellView(cellViewPrefab);
            if (itemView != null)
            {
                cellView = itemView as PlayHistoryMarqueeItem;
                cellView.name = "[PlayHistoryMarqueeItem]" + dataIndex;
                cellView.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
            }
        }
        if (cellView != null)
        {
            // 设置UI父节点相关
            cellView.transform.parent.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
            cellView.SetData(historyDataList[dataIndex], this, OnItemClick);
        }
        return cellView;
    }

    /// <summary>
    /// Cell回收
    /// </summary>
    /// <param name="cellView"></param>
    protected override void CellViewWillRecycle(EnhancedUI.EnhancedScroller.EnhancedScrollerCellView cellView)
    {
        // Only item cells are reset when they are recycled; header cells fail the cast and are
        // left as they are.
        PlayHistoryMarqueeItem item = cellView as PlayHistoryMarqueeItem;
        if (item)
        {
            item.Reset();
        }
    }

    #endregion

    #region 事件处理

    /// <summary>
    /// Records the offset so load-more can ask for the next page of 20: 0, then 20, then 40. The
    /// returned coroutine lets RefreshData and LoadMoreDatas wait on the request, and it is null
    /// when there is no business object. On failure the page is reset and the empty tip is shown.
    /// </summary>
    protected Coroutine GetHistoryData(int start = 0)
    {
        lastStart = start;
        if (historyBusiness != null)
        {
            return historyBusiness.GetPlayHistoryData(start, 20, GetHistoryDataSuccess, () =>
            {
                PageInit();
                noTips?.SetActive(true);
            });
        }
        return null;
    }

    private void GetHistoryDataSuccess(List<PlayHistory> data)
    {
        MGPLogger.LogInfo("查询播放记录成功Count:" + data?.Count);
        // While editing (except during load-more), and on pull refresh, the result replaces
        // everything, so all lists are emptied first.
        if (editor == EditorState.EDITTING && pullDownState != PullDownRefreshState.LOADMORE)
        {
            historyDataList.Clear();
            theDayHistory.Clear();
            theSevenHistory.Clear();
            theMoreHistory.Clear();
        }
        if (pullDownState == PullDownRefreshState.PULLREFRESH)
        {
            //刷新清除
            historyDataList.Clear();
            theDayHistory.Clear();
            theSevenHistory.Clear();
            theMoreHistory.Clear();
        }
        else if (pullDownState == PullDownRefreshState.LOADMORE)
        {
            // An empty next page ends paging through LoadMoreComplete(false) and returns before
            // the list is rebuilt.
            if (data == null || data.Count < 1)
            {
                pullRefreshView.LoadMoreComplete(false);
                return;
            }

            pullRefreshView.LoadMoreComplete(true);
        }
        if (data?.Count > 0)
        {
            historyDataList.AddRange(data);
        }
        // CloneItem sorts data into the buckets and rebuilds historyDataList from them.
        CloneItem(data);
        if (pullDownState == PullDownRefreshState.PULLREFRESH)
        {
            pullRefreshView.RefreshComplete();
        }
        // On a plain load outside edit mode, load-more is switched on once the content is taller
        // than the root height minus topSpaceing. For example, a root 1080 high needs content
        // taller than 904.
        if (pullDownState == PullDownRefreshState.DEFAULT && editor == EditorState.DEFAULT)
        {
            float height = this.transform.root.GetComponent<RectTransform>().sizeDelta.y - topSpaceing;
            //Content > Viewport.Height
            if (scroller.ScrollRect.content.rect.height > height && pullRefreshView.SupportLoadMore == false)
            {
                pullRefreshView.SupportLoadMore = true;
            }
        }
    }

    /// <summary>
    /// Updates the list locally first. Each selected entry is matched by contId, so entries with a
    /// null contId never match, and the match is removed from historyDataList and from whichever
    /// bucket holds it.
    /// </summary>
    protected override void DeleteHistory()
    {
        DoubleBtnDialog.HideDialog();
        for (int i = 0; i < deleteHistoryCellList.Count; i++)
        {
            PlayHistory deleteCell = historyDataList.Find(x => x.contId != null && x.contId.Equals(deleteHistoryCellList[i].contId));
            if (deleteCell != null)
            {
                if (historyDataList.Contains(deleteCell))
                {
                    historyDataList.Remove(deleteCell);
                }
                if (theDayHistory.Contains(deleteCell))
                {
                    theDayHistory.Remove(deleteCell);
                }
                if (theSevenHistory.Contains(deleteCell))
                {
                    theSevenHistory.Remove(deleteCell);
                }
                if (theMoreHistory.Contains(deleteCell))
                {
                    theMoreHistory.Remove(deleteCell);
                }
            }
        }
        // A bucket left empty loses its section header, found by the dataIndex CloneItem gave it.
        if (theDayHistory.Count < 1)
        {
            PlayHistory headerData = historyDataList.Find(x => x.dataIndex.Equals(1));
            if (headerData != null && historyDataList.Contains(headerData))
            {
                historyDataList.Remove(headerData);
            }
        }
        if (theSevenHistory.Count < 1)
        {
            PlayHistory headerData = historyDataList.Find(x => x.dataIndex.Equals(2));
            if (headerData != null && historyDataList.Contains(headerData))
            {
                historyDataList.Remove(headerData);
            }
        }
        if (theMoreHistory.Count < 1)
        {
            PlayHistory headerData = historyDataList.Find(x => x.dataIndex.Equals(3));
            if (headerData != null && historyDataList.Contains(headerData))
            {
                historyDataList.Remove(headerData);
            }
        }

        // The server delete runs after the local removal. Its callback ignores isSuccess: it
        // clears all lists and the selection and refetches from offset 0.
        if (historyBusiness != null)
        {
            historyBusiness.DeletePlayHistory(deleteHistoryCellList, (bool isSuccess) =>
            {
                DeletInit();
                GetHistoryData();
            });
        }
    }

    /// <summary>
    /// Unlike DeleteHistory, the local list is cleared only when the server reports success.
    /// </summary>
    protected override void DeletAllHistory()
    {
        DoubleBtnDialog.HideDialog();
        if (historyBusiness != null)
        {
            historyBusiness.DeleteAllPlayHistory((bool isSuccess) =>
            {
                if (isSuccess)
                {
                    historyDataList.Clear();
                    scroller?.ClearAll();
                    CheckPageInfo(0);
                }
            });
        }
    }

    /// <summary>
    /// The arithmetic treats timestamps as seconds. Today means strictly after today's midnight and
    /// before tomorrow's: with midnight at 1,000,000, that is 1,000,000 &lt; t &lt; 1,086,400.
    /// </summary>
    public bool IsTodayDateHistory(int timestamp)
    {
        int endToday = CommonUtils.GetTimeStamp(System.DateTime.Today);
        int startToday = endToday + 24 * 60 * 60;
        if (endToday < timestamp && timestamp < startToday)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Covers the seven days before today's midnight, exclusive at both ends: with midnight at
    /// 1,000,000, that is 395,200 &lt; t &lt; 1,000,000.
    /// </summary>
    public bool IsSevenDateHistory(int timestamp)
    {
        int endToday = CommonUtils.GetTimeStamp(System.DateTime.Today);
        int startSeven = endToday - 7 * 24 * 60 * 60;
        if (startSeven < timestamp && timestamp < endToday)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Anything before the start of the seven-day window, for example t &lt; 395,200 when midnight
    /// is 1,000,000.
    /// </summary>
    public bool IsMoreDateHistory(int timestamp)
    {
        int endToday = CommonUtils.GetTimeStamp(System.DateTime.Today);
        int startSeven = endToday - 7 * 24 * 60 * 60;
        if (timestamp < startSeven)
        {
            return true;
        }
        return false;
    }

    public void RefreshWindow()
    {

    }

    /// <summary>
    /// 下拉刷新
    /// </summary>
    /// <param name="scroller"></param>
    public void OnRefresh(PullRefreshView refreshView, EnhancedUI.EnhancedScroller.EnhancedScroller scroller)
    {
        MGPLogger.LogInfo("观影历史-下拉刷新");
        // This state makes GetHistoryDataSuccess clear the lists and then call RefreshComplete.
        pullDownState = PullDownRefreshState.PULLREFRESH;
        StaticCoroutine.StartCoroutine(RefreshData(refreshView, scroller));
    }

    /// <summary>
    /// Waits half a second, then refetches from offset 0, which also resets lastStart.
    /// </summary>
    IEnumerator RefreshData(PullRefreshView refreshView, EnhancedUI.EnhancedScroller.EnhancedScroller sroller)
    {
        int start = 0;
        yield return new WaitForSeconds(0.5f);
        yield return GetHistoryData(start);
    }

    /// <summary>
    /// 上拉加载 到一定高度才能触发下一次
    /// </summary>
    /// <param name="scroller"></param>
    public void OnLoadMore(PullRefreshView refreshView, EnhancedUI.EnhancedScroller.EnhancedScroller scroller)
    {
        // Load-more is ignored while the content is shorter than the root height minus topSpaceing
        // (176), that is, while the list does not fill the area.
        float height = this.transform.root.GetComponent<RectTransform>().sizeDelta.y - topSpaceing;
        if (scroller.ScrollRect.content.rect.height < height)
        {
            return;
        }
        MGPLogger.LogInfo("观影历史上拉加载更多");
        // This state makes GetHistoryDataSuccess append instead of replace, and report
        // LoadMoreComplete.
        pullDownState = PullDownRefreshState.LOADMORE;
        StaticCoroutine.StartCoroutine(LoadMoreDatas(refreshView, scroller));
    }

    /// <summary>
    /// Waits one second, then requests the page after the last requested offset.
    /// </summary>
    IEnumerator LoadMoreDatas(PullRefreshView refreshView, EnhancedUI.EnhancedScroller.EnhancedScroller sroller)
    {
        yield return new WaitForSeconds(1);
        yield return GetHistoryData(lastStart + 20);
    }

    #endregion


    /// <summary>
    /// Clears the three buckets and resets the UI controls. The no-network overlay is set to match
    /// the current connection, and pull refresh is switched back on.
    /// </summary>
    protected override void PageInit()
    {
        base.PageInit();
        theDayHistory.Clear();
        theSevenHistory.Clear();
        theMoreHistory.Clear();
        UIObjectInit();
        noNetObj?.SetActive(!NetWorkManager.Instance.IsNetConnect);

        if (pullRefreshView.SupportRefresh == false)
        {
            pullRefreshView.SupportRefresh = true;
        }
    }

    /// <summary>
    /// defaulColor is captured from the label before it is dimmed to 0.4 alpha, so later colour
    /// changes keep its RGB.
    /// </summary>
    private void UIObjectInit()
    {
        isSelectAllForward = false;
        noTips.SetActive(false);
        deleteAllBtn?.gameObject.SetActive(false);
        selectAllBtn?.gameObject.SetActive(false);
        EditorGroup?.gameObject.SetActive(false);
        deleteAllBtn.GetComponentInChildren<Text>(true).text = "删除";
        defaulColor = deleteAllBtn.GetComponentInChildren<Text>(true).color;
        deleteAllBtn.GetComponentInChildren<Text>(true).color = new Color(defaulColor.r, defaulColor.g, defaulColor.b, 0.4f);
        selectAllBtn.transform.GetChild(0).GetComponent<Text>().text = "全选";
    }

    #region Btn事件

    /// <summary>
    /// Paired with OnRelease, which removes the same handlers on hide.
    /// </summary>
    private void RegisterBtnEvent()
    {
        backBtn?.onClick.AddListener(OnBackBtnClick);
        editorBtn?.onClick.AddListener(OnEditorBtnClick);
        cancleBtn?.onClick.AddListener(OnCancleBtnClick);
        deleteAllBtn?.onClick.AddListener(OnDeletAllBtnClick);
        selectAllBtn?.onClick.AddListener(OnSelectAllBtnClick);
        noNetRefreshButton?.onClick.AddListener(OnRefreshNetwork);
    }

    protected override void OnRelease()
    {
        backBtn?.onClick.RemoveListener(OnBackBtnClick);
        editorBtn?.onClick.RemoveListener(OnEditorBtnClick);
        cancleBtn?.onClick.RemoveListener(OnCancleBtnClick);
        deleteAllBtn?.onClick.RemoveListener(OnDeletAllBtnClick);
        selectAllBtn?.onClick.RemoveListener(OnSelectAllBtnClick);
        noNetRefreshButton?.onClick.RemoveListener(OnRefreshNetwork);
    }

    private void OnBackBtnClick()
    {
        noNetObj?.SetActive(false);
        GC.Collect();
        Singleton<WindowManager>.Instance.ReturnToPrevious();
    }

    /// <summary>
    /// Enters edit mode with an empty selection and a disabled delete button. It swaps the edit
    /// button for cancel and the selection controls, switches item cells to edit state, and
    /// disables pull gestures so pulls do not refetch while the user selects.
    /// </summary>
    private void OnEditorBtnClick()
    {
        isSelectAllForward = false;
        deleteHistoryCellList.Clear();
        editor = EditorState.EDITTING;
        pullDownState = PullDownRefreshState.DEFAULT;
        deleteAllBtn.interactable = false;
        editorBtn?.gameObject.SetActive(false);
        cancleBtn?.gameObject.SetActive(true);
        deleteAllBtn?.gameObject.SetActive(true);
        selectAllBtn?.gameObject.SetActive(true);
        EditorGroup?.gameObject.SetActive(true);
        selectAllBtn.transform.GetChild(0).GetComponent<Text>().text = "全选";
        SetScrollRectTransform(true);
        RefreshMarqueeItemState((int)editor);
        PullRefreshControl(false);
    }

    /// <summary>
    /// Leaves edit mode: UIObjectInit restores the normal controls, the selection and the pending
    /// scroll adjustment are dropped, and pull gestures come back.
    /// </summary>
    private void OnCancleBtnClick()
    {
        UIObjectInit();
        editorBtn?.gameObject.SetActive(true);
        cancleBtn?.gameObject.SetActive(false);
        deleteHistoryCellList.Clear();
        editor = EditorState.DEFAULT;
        SetScrollRectTransform(false);
        deletCountTemp = 0;
        PullRefreshControl(true);
        RefreshMarqueeItemState((int)editor);
    }

    /// <summary>
    /// Does nothing when the selection is empty. Otherwise the confirm dialog is wired so that
    /// confirming runs DeleteHistory on the selected entries and cancelling just hides it.
    /// </summary>
    private void OnDeletAllBtnClick()
    {
        if (deleteHistoryCellList.Count < 1)
        {
            return;
        }
        switch (editor)
        {
            case EditorState.EDITTING:
            case EditorState.CANCLEAll:
                DoubleBtnDialog.Init(DeleteHistory, DoubleBtnDialog.HideDialog);
                break;
            case EditorState.SELECTALL:
                DoubleBtnDialog.Init(DeleteHistory, DoubleBtnDialog.HideDialog);
                break;
        }
        DoubleBtnDialog.ShowDialog();
    }

    /// <summary>
    /// Toggles select-all. Selecting takes every entry from the three buckets, which hold no header
    /// rows; deselecting leaves the selection empty and sets CANCLEAll. The delete button and the
    /// select-all label are then refreshed from the selection count.
    /// </summary>
    private void OnSelectAllBtnClick()
    {
        deleteHistoryCellList.Clear();
        isSelectAllForward = !isSelectAllForward;
        if (isSelectAllForward)
        {
            deleteHistoryCellList.AddRange(theDayHistory);
            deleteHistoryCellList.AddRange(theSevenHistory);
            deleteHistoryCellList.AddRange(theMoreHistory);
            editor = EditorState.SELECTALL;
            RefreshMarqueeItemState((int)editor);
        }
        else
        {
            editor = EditorState.CANCLEAll;
            RefreshMarqueeItemState((int)editor);
        }
        RefreshEditorGroupBtnState();
    }

    /// <summary>
    /// 检查页面信息，比如无数据提示语，情况编辑按钮等
    /// </summary>
    /// <param name="count"></param>
    protected override void CheckPageInfo(int count)
    {
        // With no rows, the page is reset, the empty tip is shown, and both the edit and cancel
        // buttons are hidden. Otherwise the edit button shows only outside edit mode.
        if (count < 1)
        {
            PageInit();
            noTips.SetActive(true);
            editorBtn?.gameObject.SetActive(false);
            cancleBtn?.gameObject.SetActive(false);
        }
        else
        {
            noTips.SetActive(false);
            editorBtn?.gameObject.SetActive(editor == EditorState.DEFAULT);
        }
    }

    /// <summary>
    /// Offline, the overlay is shown and pull gestures are disabled. Online and logged in, the page
    /// and lists are reset and the first page is refetched; when logged out nothing happens.
    /// </summary>
    protected override void OnRefreshNetwork()
    {
        if (!NetWorkManager.Instance.IsNetConnect)
        {
            noNetObj?.SetActive(true);
            PullRefreshControl(false);
            return;
        }

        if (SingletonSuperMono<AccountManager>.Instance.IsLogin)
        {
            PageInit();
            historyDataList.Clear();
            theDayHistory.Clear();
            theSevenHistory.Clear();
            theMoreHistory.Clear();
            GetHistoryData();
        }
    }
    #endregion

    /// <summary>
    /// Runs after a server delete and before the refetch. It drops the selection and all lists and
    /// returns the delete button to its disabled, dimmed label.
    /// </summary>
    private void DeletInit()
    {
        deleteHistoryCellList.Clear();
        historyDataList.Clear();
        theDayHistory.Clear();
        theSevenHistory.Clear();
        theMoreHistory.Clear();
        deleteAllBtn.interactable = false;
        deleteAllBtn.transform.GetChild(0).GetComponent<Text>().text = "删除";
        defaulColor = deleteAllBtn.GetComponentInChildren<Text>().color;
        deleteAllBtn.GetComponentInChildren<Text>().color = new Color(defaulColor.r, defaulColor.g, defaulColor.b, 0.4f);
        selectAllBtn.transform.GetChild(0).GetComponent<Text>().text = "全选";
    }

    /// <summary>
    /// Enabling turns load-more on only if the content overflows the area (the same height test as
    /// in GetHistoryDataSuccess) and always allows refresh. Disabling turns both off and clears the
    /// footer text and the header animation.
    /// </summary>
    private void PullRefreshControl(bool enable)
    {
        if (enable)
        {
            float height = this.transform.root.GetComponent<RectTransform>().sizeDelta.y - topSpaceing;
            //Content > Viewport.Height
            if (scroller.ScrollRect.content.rect.height > height && pullRefreshView.SupportLoadMore == false)
            {
                pullRefreshView.SupportLoadMore = true;
            }

            pullRefreshView.SupportRefresh = true;
        }
        else
        {
            pullRefreshView.SupportLoadMore = false;
            pullRefreshView.SupportRefresh = false;
            HistoryFooter.tips.text = "";
            HistoryHeader?.FrameAnimation?.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// For example, three selected gives an enabled button labelled with (3) at full alpha, and
    /// none selected disables it at 0.4 alpha. The select-all state is then updated to match.
    /// </summary>
    protected override void RefreshEditorGroupBtnState()
    {
        int deletCount = deleteHistoryCellList.Count;
        if (deletCount < 1)
        {
            deleteAllBtn.interactable = false;
            deleteAllBtn.GetComponentInChildren<Text>().text = "删除";
            deleteAllBtn.GetComponentInChildren<Text>().color = new Color(defaulColor.r, defaulColor.g, defaulColor.b, 0.4f);
        }
        else
        {
            deleteAllBtn.interactable = true;
            deleteAllBtn.GetComponentInChildren<Text>().text = $"删除({deletCount})";
            deleteAllBtn.GetComponentInChildren<Text>().color = new Color(defaulColor.r, defaulColor.g, defaulColor.b, 1);
        }
        RefreshSelectAllBtnState();
    }

    private void RefreshSelectAllBtnState()
    {
        // Each non-empty bucket has one header row in historyDataList, so these are subtracted to
        // count selectable entries. For example, 14 rows with two non-empty buckets gives 12, and
        // selecting 12 switches to SELECTALL with the cancel-all label.
        int today = theDayHistory.Count > 0 ? 1 : 0;
        int week = theSevenHistory.Count > 0 ? 1 : 0;
        int more = theMoreHistory.Count > 0 ? 1 : 0;
        int cellCount = historyDataList.Count - today - week - more;
        if (deleteHistoryCellList.Count >= cellCount)
        {
            isSelectAllForward = true;
            selectAllBtn.transform.GetChild(0).GetComponent<Text>().text = "取消全选";
            editor = EditorState.SELECTALL;
        }
        else
        {
            isSelectAllForward = false;
            selectAllBtn.transform.GetChild(0).GetComponent<Text>().text = "全选";
            editor = EditorState.EDITTING;
        }
    }

    private void OnWifiChange(AbstractNotificationMessage message)
    {

    }

    /// <summary>
    /// Only the wifi message is handled. A value of 0 hides the edit controls, shows the offline
    /// overlay and closes the dialog, and pull gestures are turned off only if Unity also reports
    /// no reachability. Any other value hides the overlay and refetches through OnRefreshNetwork.
    /// </summary>
    protected override void ChangeWifiState(AbstractNotificationMessage handler)
    {
        base.ChangeWifiState(handler);
        if (handler.messageName == "Changed_state_wifi_PBRequest")
        {
            if ((handler as WiFiChangedMessage).value == 0)
            {
                editorBtn?.gameObject.SetActive(false);
                cancleBtn?.gameObject.SetActive(false);
                noNetObj?.SetActive(true);
                DoubleBtnDialog?.HideDialog();
                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    PullRefreshControl(false);
                }
            }
            else
            {
                noNetObj?.SetActive(false);
                OnRefreshNetwork();
            }
        }
    }


    /// <summary>
    /// Null data is logged and ignored. LIVE and LIVEMATCH entries with an mgdbId first fetch
    /// program info: on success the model is passed on so start and end times can be set, and on
    /// failure the entry plays without it. Every other entry plays directly.
    /// </summary>
    private void OnItemClick(PlayHistory HistoryData)
    {
        if (HistoryData == null)
        {
            MGPLogger.LogError("OnItemClick Data==null !!");
            return;
        }

        //直播需要设置开始结束时间，用来传递历史记录
        string programType = HistoryData.programType;
        if (string.IsNullOrEmpty(programType))
        {
            PlayVideo(HistoryData);
        }
        else if (programType.Equals("LIVE") || programType.Equals("LIVEMATCH"))
        {
            LivingBusiness livingBusiness = Singleton<BusinessManager>.Instance.GetBusiness<LivingBusiness>(BusinessName.LivingBusiness);
            if (string.IsNullOrEmpty(HistoryData.mgdbId))
            {
                PlayVideo(HistoryData);
            }
            else
            {
                livingBusiness.GetMgdbIdInfoData(HistoryData.mgdbId, model =>
                {
                    PlayVideo(HistoryData, model);
                }, () =>
                {
                    PlayVideo(HistoryData);
                });
            }
        }
        else
        {
            PlayVideo(HistoryData);
        }
    }

    /// <summary>
    /// The video source is not set up here. A callback that fills it is put in the bundle under
    /// Loaded_Callback and handed to the player window. Live entries set the mgdbId and start and
    /// end times, which are 0 when there is no model; other entries set the episode instead. Both
    /// seek to currTime.
    /// </summary>
    private void PlayVideo(PlayHistory HistoryData, PendantProgramModel model = null)
    {
        Bundle bundle = new Bundle();
        if (HistoryData.programType == "LIVE" || HistoryData.programType == "LIVEMATCH")
        {
            long startTime = model != null ? model.startTime : 0L;
            long endTime = model != null ? model.endTime : 0L;
            Action callback = () =>
            {
                VideoSourceAdapter.Create().SetContId(HistoryData.contId)
                                            .SetMgdbId(HistoryData.mgdbId)
                                            .SetName(HistoryData.contName)
                                            .SetAssetId(HistoryData.mId.ToString())
                                            .SetSeekTime(HistoryData.currTime)
                                            .SetStartTime(startTime)
                                            .SetEndTime(endTime)
                                            .Save();
            };

            bundle.Put<Action>("Loaded_Callback", callback);

            MGPLogger.LogInfo("dev【直播】切播放场景contId：{0} mgbId:{1} startTime:{2} endTime:{3} currTime:{4}", HistoryData.contId, HistoryData.mgdbId, startTime, endTime, HistoryData.currTime);
        }
        else
        {
            Action callback = () =>
            {
                VideoSourceAdapter.Create().SetContId(HistoryData.contId)
                                    .SetName(HistoryData.contName)
                                    .SetAssetId(HistoryData.mId.ToString())
                                    .SetSeekTime(HistoryData.currTime)
                                    .SetEpisode(HistoryData.episode)
                                    .Save();
            };

            bundle.Put<Action>("Loaded_Callback", callback);

            MGPLogger.LogInfo("dev【点播】切播放场景contId：{0} contName:{1}", HistoryData.contId, HistoryData.contName);
        }
        WindowManager.Instance.ShowPage(PageID.VideoPlayWindow, bundle, new FadeInAnim(), new FadeOutAnim());
    }
}
