/*
 * Lists CollectHistory records in an EnhancedScroller and lets the user page through them, refresh
 * them, select and delete them, and open one in the video play page. OnWindowShow runs Init, which
 * resets the page, wires the buttons and asks historyBusiness for the first page of 20.
 * GetHistoryDataSuccess merges each page into historyDataList according to the shared
 * pullDownState and editor fields, then CloneItem reloads the scroller and CheckPageInfo switches
 * between the list and the empty tip. Edit mode fills deleteHistoryCellList, which DeleteHistory
 * sends to the server before refetching from offset 0.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;
using LorroLin;
using IxvoRa.UI.PullRefresh;
using LormeroHeader = SpecialAnimHeader;
using WelvoZa;
using WelvoZa.NetWork;
using IxvoRa.Class;

public class CollectHistoryWindow : HistoryWindowBase<CollectHistory>,
    IHistoryWindow,
    ILoadMoreEvent,
    IPullRefreshEvent
{
    /// <summary>
    /// Offset of the most recent page request; load-more asks for lastStart + 20, so pages go 0,
    /// 20, 40, and any request from 0 resets it.
    /// </summary>
    private int lastStart = 0;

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
    /// Whether the select-all button currently selects or deselects; RefreshEditorGroupBtnState
    /// resyncs it from the selection count.
    /// </summary>
    private bool isSelectAllForward;
    /// <summary>
    /// Only its r, g and b are reused: alpha 0.4 marks the delete label disabled and alpha 1 marks
    /// it enabled.
    /// </summary>
    private Color defaulColor;
    public DoubleBtnDialog DoubleBtnDialog;
    public SingleBtnDialog SingleBtnDialog;
    public ClassicFooter HistoryFooter;
    public LormeroHeader HistoryHeader;
    /// <summary>
    /// Subtracted from the root height to get the visible list height that the load-more checks
    /// compare the content against.
    /// </summary>
    private const float topSpaceing = 176f;

    protected override void OnWindowShow()
    {
        this.IHistoryWindows = this;
        base.OnWindowShow();
        Init();
        // Registration and the removal in OnWindowHide use the same name and handler, so each show
        // adds the observer once and each hide removes it.
        NotificationCenter.Instance.AddObsever("Changed_state_wifi_PBRequest", OnWifiChange);
        // Routes the view's load-more and pull-refresh callbacks to OnLoadMore and OnRefresh.
        this.pullRefreshView.LoadMoreEvent = this;
        this.pullRefreshView.PullRefreshEvent = this;
    }

    protected override void OnWindowHide()
    {
        base.OnWindowHide();
        // Removes the listeners that Init adds on every show, so a button keeps a single listener
        // across repeated shows.
        OnRelease();
        this.scroller?.ClearAll();
        GC.Collect();
        this.SetScrollRectTransform(false);
        this.DoubleBtnDialog?.HideDialog();
        NotificationCenter.Instance.RemoveObsever("Changed_state_wifi_PBRequest", OnWifiChange);
    }

    public override bool OnBackPressed()
    {
        // An open confirm dialog takes the back press first and the event is consumed by returning
        // true; only otherwise does the base handle it.
        if (DoubleBtnDialog.gameObject.activeSelf)
        {
            this.DoubleBtnDialog?.HideDialog();
            return true;
        }
        return base.OnBackPressed();
    }

    public override void Init()
	{
        base.Init();
        this.PageInit();
        this.gameObject.SetActive(true);
        this.RegisterBtnEvent();
        this.GetHistoryData();
    }

    protected override void CloneItem(List<CollectHistory> histories)
    {
        // An empty or null page skips the reload but still updates the page state from the whole
        // list count.
        if (histories != null && histories.Count > 0)
        {
            float currentScrollPosition = scroller.ScrollPosition;
            // In edit states the scroll position moves up by deletCountTemp * 158 and is clamped:
            // from 500 with 2 deletions it becomes 184, and from 200 with 2 deletions it becomes
            // -116, which is clamped to 0.
            if (editor == EditorState.EDITTING || editor == EditorState.CANCLEAll)
            {
                currentScrollPosition -= deletCountTemp * 158;
                if (currentScrollPosition < 0.0001f)
                {
                    currentScrollPosition = 0;
                }
                // Reset so that the shift is applied only once per deletion batch.
                deletCountTemp = 0;
            }
            this.scroller.ReloadData();
            this.scroller.ScrollPosition = currentScrollPosition;
        }
        // Uses the total list size, not the page size, so a short page that follows earlier pages
        // keeps the list showing.
        CheckPageInfo(historyDataList.Count);
    }

    public override int GetNumberOfCells(EnhancedScroller scroller)
    {
        return base.GetNumberOfCells(scroller);
    }

    public override float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        // Every row has the same height, whatever dataIndex is.
        return 128f;
    }

    public override EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        // The scroller recycles or creates a cell from the prefab; both the cell and its parent
        // are re-anchored at zero before the row's data and the click handler are bound.
        CollectMarqueeItem cellView = scroller.GetCellView(this.cellViewPrefab) as CollectMarqueeItem;
        if (cellView != null)
        {
            cellView.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
            cellView.transform.parent.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
            cellView.name = "CollectMarqueeItem" + dataIndex;
            if (historyDataList != null)
            {
                cellView.SetData(historyDataList[dataIndex], this, OnItemClick);
            }
        }
        return cellView;
    }

    protected override void CellViewWillRecycle(EnhancedScrollerCellView cellView)
    {
        // Recycled cells are reset before they are reused for another row.
        CollectMarqueeItem newsItemView = cellView as CollectMarqueeItem;
        if (newsItemView)
        {
            newsItemView.Reset();
        }
    }

    protected override void ScrollerScrolled(EnhancedScroller scroller, Vector2 val, float scrollPosition)
    {
    }

    protected Coroutine GetHistoryData(int start = 0)
    {
        // Recorded before the request, so LoadMoreDatas can compute the next offset even if the
        // request fails.
        lastStart = start;
        if (this.historyBusiness != null)
        {
            // Asks for 20 records starting at start. A failure resets the page and shows the empty
            // tip. The returned coroutine lets LoadMoreDatas and RefreshData yield on the request;
            // when there is no business it returns null and the yield only waits a frame.
            return this.historyBusiness.GetCollectHistoryData(start, 20, GetHistoryDataSuccess, () =>
            {
                PageInit();
                noTips?.SetActive(true);
            });

        }
        return null;
    }

    private void GetHistoryDataSuccess(List<CollectHistory> data)
    {
        MGPLogger.LogInfo("查询收藏记录成功->Count:{0}", data?.Count);
        // In edit mode any fetch other than load-more replaces the list, so the refetch from 0
        // after a delete rebuilds it rather than appending.
        if (this.editor == EditorState.EDITTING && this.pullDownState != PullDownRefreshState.LOADMORE)
        {
            this.historyDataList.Clear();
        }

        if (this.pullDownState == PullDownRefreshState.PULLREFRESH)
        {
            this.historyDataList.Clear();
        }
        else if (this.pullDownState == PullDownRefreshState.LOADMORE)
        {
            // An empty load-more page is reported to the view as having no more data and returns
            // without touching the list or the scroller.
            if (data == null || data.Count < 1)
            {
                this.pullRefreshView.LoadMoreComplete(false);
                return;
            }
            this.pullRefreshView.LoadMoreComplete(true);
        }

        // The null-conditional makes a null page add nothing.
        if (data?.Count > 0)
        {
            this.historyDataList.AddRange(data);
        }
        CloneItem(data);

        if(pullDownState == PullDownRefreshState.PULLREFRESH)
        {
            this.pullRefreshView.RefreshComplete();
        }
        // Load-more is enabled only in the default states and only once the content is taller than
        // the visible area, for example when the root is 1920 high the limit is 1920 - 176 = 1744.
        if(pullDownState == PullDownRefreshState.DEFAULT && editor == EditorState.DEFAULT)
        {
            float contentSizeHeight = this.transform.root.GetComponent<RectTransform>().sizeDelta.y - topSpaceing;
            if (scroller.ScrollRect.content.rect.height > contentSizeHeight
                && !this.pullRefreshView.SupportLoadMore)
            {
                this.pullRefreshView.SupportLoadMore = true;
            }
        }

    }

    protected override void DeleteHistory()
    {
        this.DoubleBtnDialog.HideDialog();
        // Matches on contentId, so an entry with a null contentId is never removed locally; the
        // selected list itself is still sent to the server.
        for (int i = 0; i < deleteHistoryCellList.Count; i++)
        {
            CollectHistory data = historyDataList.Find(x => x.contentId != null && x.contentId.Equals(deleteHistoryCellList[i].contentId));

            if (data != null && historyDataList.Contains(data))
            {
                historyDataList.Remove(data);
            }
        }
        if (this.historyBusiness != null)
        {
            // Whatever isSuccess is, the callback clears both lists and refetches from offset 0,
            // so the shown list follows the server's state.
            this.historyBusiness.DeletCollectHistory(deleteHistoryCellList, (isSuccess) =>
            {
                DeletInit();
                GetHistoryData();
            });
        }
    }

    protected override void DeletAllHistory()
    {
        this.DoubleBtnDialog.HideDialog();
        if (this.historyBusiness != null)
        {
            // The list and the scroller are cleared only on success; after a failure the current
            // list stays as it is.
            this.historyBusiness.DeletAllCollectHistory((isSuccess) =>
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

    public void RefreshWindow()
    {

    }

    #region ILoadMoreEvent
    public void OnLoadMore(PullRefreshView refreshView, EnhancedScroller scroller)
    {
        float contentSizeHeight = this.transform.root.GetComponent<RectTransform>().sizeDelta.y - topSpaceing;
        // A list shorter than the visible area never pages further.
        if (scroller.ScrollRect.content.rect.height < contentSizeHeight)
        {
            return;
        }
        MGPLogger.LogInfo("收藏上拉加载更多");
        // Set before the coroutine starts so GetHistoryDataSuccess appends the page and reports
        // the result to the view.
        pullDownState = PullDownRefreshState.LOADMORE;
        StaticCoroutine.StartCoroutine(LoadMoreDatas(refreshView, scroller));
    }

    private IEnumerator LoadMoreDatas(PullRefreshView refreshView, EnhancedScroller sroller)
    {
        yield return new WaitForSeconds(1f);
        // For example, after pages at 0 and 20 the next request is at 40, and GetHistoryData then
        // stores 40 in lastStart.
        yield return GetHistoryData(lastStart + 20);
    }
    #endregion

    #region IPullRefreshEvent
    public void OnRefresh(PullRefreshView refreshView, EnhancedScroller scroller)
    {
        MGPLogger.LogInfo("收藏-下拉刷新");
        // The state makes the success handler clear the list and end the refresh; the request from
        // offset 0 also resets lastStart.
        pullDownState = PullDownRefreshState.PULLREFRESH;
        StaticCoroutine.StartCoroutine(RefreshData(refreshView, scroller));
    }

    private IEnumerator RefreshData(PullRefreshView refreshView, EnhancedScroller sroller)
    {
        yield return new WaitForSeconds(0.5f);
        yield return GetHistoryData();
    }
    #endregion

    protected override void PageInit()
    {
        base.PageInit();
        UIObjectInit();
        // The no-network panel shows whenever the network manager reports no connection.
        noNetObj?.SetActive(!NetWorkManager.Instance.IsNetConnect);
        if (!this.pullRefreshView.SupportRefresh)
        {
            this.pullRefreshView.SupportRefresh = true;
        }
    }
    private void UIObjectInit()
    {
        // Hides the edit controls and restores the delete and select-all labels. The delete
        // label's color is read before it is dimmed; a color that is already dimmed does no harm
        // because only its rgb is reused.
        this.isSelectAllForward = false;
        this.noTips.SetActive(false);
        this.deleteAllBtn?.gameObject.SetActive(false);
        this.selectAllBtn?.gameObject.SetActive(false);
        this.EditorGroup?.gameObject.SetActive(false);
        this.deleteAllBtn.transform.GetChild(0).GetComponent<Text>().text = "删除";
        this.defaulColor = deleteAllBtn.GetComponentInChildren<Text>(true).color;
        this.deleteAllBtn.GetComponentInChildren<Text>(true).color = new Color(defaulColor.r, defaulColor.g,defaulColor.b, 0.4f);
        this.selectAllBtn.transform.GetChild(0).GetComponent<Text>().text = "全选";
    }
    private void RegisterBtnEvent()
	{
        // Each button added here is removed in OnRelease with the same method reference.
        this.backBtn?.onClick.AddListener(this.OnBackBtnClick);
        this.editorBtn?.onClick.AddListener(this.OnEditorBtnClick);
        this.cancleBtn?.onClick.AddListener(this.OnCancleBtnClick);
        this.deleteAllBtn?.onClick.AddListener(this.OnDeletAllBtnClick);
        this.selectAllBtn?.onClick.AddListener(this.OnSelectAllBtnClick);
        this.noNetRefreshButton?.onClick.AddListener(this.OnRefreshNetwork);
    }

    protected override void OnRelease()
    {
        this.backBtn?.onClick.RemoveListener(OnBackBtnClick);
        this.editorBtn?.onClick.RemoveListener(OnEditorBtnClick);
        this.cancleBtn?.onClick.RemoveListener(OnCancleBtnClick);
        this.deleteAllBtn?.onClick.RemoveListener(OnDeletAllBtnClick);
        this.selectAllBtn?.onClick.RemoveListener(OnSelectAllBtnClick);
        this.noNetRefreshButton?.onClick.RemoveListener(OnRefreshNetwork);
    }

    //返回
    private void OnBackBtnClick()
    {
        this.noNetObj?.SetActive(false);
        GC.Collect();
        Singleton<WindowManager>.Instance.ReturnToPrevious();
    }

    //编辑
    private void OnEditorBtnClick()
    {
        // Enters edit mode: clears the selection, disables delete until an item is picked, swaps
        // the edit and cancel buttons, switches the scroll rect layout, tells the items to show
        // their selection state and turns off refresh and load-more.
        this.isSelectAllForward = false;
        this.deleteHistoryCellList.Clear();
        this.editor = EditorState.EDITTING;
        this.pullDownState = PullDownRefreshState.DEFAULT;
        this.deleteAllBtn.interactable = false;
        this.editorBtn?.gameObject.SetActive(false);
        this.cancleBtn?.gameObject.SetActive(true);
        this.deleteAllBtn?.gameObject.SetActive(true);
        this.selectAllBtn?.gameObject.SetActive(true);
        this.EditorGroup?.gameObject.SetActive(true);
        this.selectAllBtn.transform.GetChild(0).GetComponent<Text>().text = "全选";
        this.SetScrollRectTransform(true);
        this.RefreshMarqueeItemState((int)editor);
        this.PullRefreshControl(false);
    }

    //取消
    private void OnCancleBtnClick()
    {
        // Leaves edit mode by undoing OnEditorBtnClick's changes; clearing deletCountTemp keeps a
        // later CloneItem from shifting the scroll position.
        this.UIObjectInit();
        this.editorBtn?.gameObject.SetActive(true);
        this.cancleBtn?.gameObject.SetActive(false);
        this.deleteHistoryCellList.Clear();
        this.editor = EditorState.DEFAULT;
        this.SetScrollRectTransform(false);
        this.deletCountTemp = 0;
        this.PullRefreshControl(true);
        this.RefreshMarqueeItemState((int)editor);
    }

    //删除
    private void OnDeletAllBtnClick()
    {
        //没有要删除的项
        if (this.deleteHistoryCellList.Count < 1)
        {
            // Nothing is selected, so no dialog opens.
            return;
        }
        // All three edit states set the same confirm action, DeleteHistory, which deletes the
        // entries in deleteHistoryCellList.
        switch (editor)
        {
            case EditorState.EDITTING:
            case EditorState.CANCLEAll:
                this.DoubleBtnDialog.Init(DeleteHistory, DoubleBtnDialog.HideDialog, "");
                break;
            case EditorState.SELECTALL:
                this.DoubleBtnDialog.Init(DeleteHistory, DoubleBtnDialog.HideDialog, "");
                break;
        }

        this.DoubleBtnDialog.ShowDialog();
    }

    //全选
    private void OnSelectAllBtnClick()
    {

        this.isSelectAllForward = !this.isSelectAllForward;
        this.deleteHistoryCellList.Clear();
        if (this.isSelectAllForward)
        {
            // GetRange returns a new list, so removing entries from historyDataList later does not
            // change this selection.
            deleteHistoryCellList = historyDataList.GetRange(0, historyDataList.Count);
            this.editor = EditorState.SELECTALL;
            this.RefreshMarqueeItemState((int)this.editor);
        }
        else
        {
            // CANCLEAll reaches the items here, but RefreshEditorGroupBtnState below sets editor
            // to EDITTING whenever the selection is smaller than a non-empty list.
            this.editor = EditorState.CANCLEAll;
            this.RefreshMarqueeItemState((int)this.editor);
        }
        this.RefreshEditorGroupBtnState();
    }

    private void DeletInit()
    {
        // Both lists are cleared so the refetch that follows a delete starts from an empty list.
        this.deleteHistoryCellList.Clear();
        this.historyDataList.Clear();
        this.deleteAllBtn.interactable = false;
        this.deleteAllBtn.transform.GetChild(0).GetComponent<Text>().text = "删除";
        this.defaulColor = deleteAllBtn.GetComponentInChildren<Text>().color;
        this.deleteAllBtn.GetComponentInChildren<Text>().color = new Color(defaulColor.r, defaulColor.g, defaulColor.b, 0.4f);
        this.selectAllBtn.transform.GetChild(0).GetComponent<Text>().text = "全选";
    }

    private void PullRefreshControl(bool enable)
    {

        if (enable)
        {
            // Load-more is enabled again only when the content is taller than the visible area;
            // refresh is always enabled.
            float contentSizeHeight = this.transform.root.GetComponent<RectTransform>().sizeDelta.y - topSpaceing;
            if (scroller.ScrollRect.content.rect.height > contentSizeHeight
                && !this.pullRefreshView.SupportLoadMore)
            {
                this.pullRefreshView.SupportLoadMore = true;
            }
            this.pullRefreshView.SupportRefresh = true;
        }
        else
        {
            this.pullRefreshView.SupportLoadMore = false;
            this.pullRefreshView.SupportRefresh = false;
            // While the view is disabled, the footer text is cleared and the header animation is
            // hidden.
            this.HistoryFooter.tips.text = "";
            this.HistoryHeader?.FrameAnimation?.gameObject.SetActive(false);
        }
    }

    protected override void RefreshEditorGroupBtnState()
    {
        // With 3 items selected the label shows the count 3 and is fully opaque; with 0 items the
        // plain label is dimmed to alpha 0.4 and the button is disabled.
        int deleteCount = this.deleteHistoryCellList.Count;
        if (deleteCount < 1)
        {
            this.deleteAllBtn.interactable = false;
            this.deleteAllBtn.GetComponentInChildren<Text>().text = "删除";

            this.deleteAllBtn.GetComponentInChildren<Text>().color = new Color(defaulColor.r, defaulColor.g, defaulColor.b, 0.4f);
        }
        else
        {
            this.deleteAllBtn.interactable = true;
            this.deleteAllBtn.GetComponentInChildren<Text>().text = string.Format("删除({0})", deleteCount);
            this.deleteAllBtn.GetComponentInChildren<Text>().color = new Color(defaulColor.r, defaulColor.g, defaulColor.b, 1);
        }

        // A selection that covers the whole list sets SELECTALL and shows the deselect label: 5 of
        // 5 gives SELECTALL, 4 of 5 gives EDITTING. An empty list with no selection also counts as
        // all selected.
        if (deleteCount >= historyDataList.Count)
        {
            this.isSelectAllForward = true;
            this.selectAllBtn.transform.GetChild(0).GetComponent<Text>().text = "取消全选";

            this.editor = EditorState.SELECTALL;
        }
        else
        {
            this.isSelectAllForward = false;
            this.selectAllBtn.transform.GetChild(0).GetComponent<Text>().text = "全选";
            this.editor = EditorState.EDITTING;
        }
    }

    protected override void CheckPageInfo(int count)
    {
        if (count < 1)
        {
            // PageInit enables refresh, but the check below turns it off again, so an empty page
            // ends with refresh disabled.
            PageInit();
            noTips.SetActive(true);
            this.editorBtn?.gameObject.SetActive(false);
            this.cancleBtn?.gameObject.SetActive(false);
            if (this.pullRefreshView.SupportRefresh)
            {
                this.pullRefreshView.SupportRefresh = false;
            }
        }
        else
        {
            noTips.SetActive(false);
            // The edit button shows only outside edit mode.
            this.editorBtn?.gameObject.SetActive(this.editor == EditorState.DEFAULT);
        }
    }

    protected override void OnRefreshNetwork()
    {
        // Offline, the no-network panel is shown and pulling is disabled. Online and logged in,
        // the list is cleared and reloaded from offset 0. Online but not logged in, nothing
        // changes.
        if (!NetWorkManager.Instance.IsNetConnect)
        {
            this.noNetObj?.SetActive(true);
            this.PullRefreshControl(false);
            return;
        }
        if (AccountManager.Instance.IsLogin)
        {
            this.PageInit();
            this.historyDataList.Clear();
            this.GetHistoryData();
        }
    }

    private void OnWifiChange(AbstractNotificationMessage message)
    {

    }

    protected override void ChangeWifiState(AbstractNotificationMessage handler)
    {
        base.ChangeWifiState(handler);

        if (handler.messageName == "Changed_state_wifi_PBRequest")
        {

            // A value of 0 hides the edit controls, shows the no-network panel and closes the
            // dialog; pulling is disabled only when Unity also reports the network as
            // NotReachable.
            if ((handler as WiFiChangedMessage).value == 0)
            {
                this.editorBtn?.gameObject.SetActive(false);
                this.cancleBtn?.gameObject.SetActive(false);
                this.noNetObj?.SetActive(true);
                this.DoubleBtnDialog?.HideDialog();
                if(Application.internetReachability == NetworkReachability.NotReachable)
                {
                    this.PullRefreshControl(false);
                }
            }
            else
            {
                this.noNetObj?.SetActive(false);
                // Any other value hides the panel and reloads through OnRefreshNetwork.
                this.OnRefreshNetwork();
            }

        }
    }

    private void OnItemClick(CollectHistory HistoryData)
    {
        if(HistoryData == null)
        {
            MGPLogger.LogError("OnItemClick Data==null !!");
            return;
        }
        string type = HistoryData.programType;
        if (!string.IsNullOrEmpty(type)) {
            // Live entries that have an mgdbId first fetch program info, then play with that model
            // on success or without it on failure; every other entry plays at once.
            if (type.Equals("LIVE") || type.Equals("LIVEMATCH"))
            {
                LivingBusiness biz = Singleton<BusinessManager>.Instance.GetBusiness<LivingBusiness>(BusinessName.LivingBusiness);
                if (!string.IsNullOrEmpty(HistoryData.mgdbId))
                {
                    biz.GetMgdbIdInfoData(HistoryData.mgdbId, (PendantProgramModel model) =>
                    {
                        PlayVideo(HistoryData, model);
                    }, () =>
                    {
                        PlayVideo(HistoryData);
                    });
                    return;
                }                   
            }
        }
        PlayVideo(HistoryData);

    }

    private void PlayVideo(CollectHistory HistoryData,  PendantProgramModel model = null)
    {
        // The bundle carries the callback under the key Loaded_Callback. Live entries pass mgdbId
        // plus start and end times, which are 0 when there is no model; other entries pass the
        // episode instead. The page then opens with fade animations.
        Bundle bundle = new Bundle();
        switch (HistoryData.programType)
        {
            case "LIVE":
            case "LIVEMATCH":
                long startTime = model != null ? model.startTime : 0;
                long endTime = model != null ? model.endTime : 0;
                Action livingloadedCb = () =>
                {
                    VideoSourceAdapter.Create()
                    .SetContId(HistoryData.contentId)
                    .SetMgdbId(HistoryData.mgdbId)
                    .SetName(HistoryData.contName)
                    .SetAssetId(HistoryData.mId.ToString())
                    .SetSeekTime(HistoryData.currTime)
                    .SetStartTime(startTime).SetEndTime(endTime)
                    .Save();
                };
                bundle.Put<Action>("Loaded_Callback", livingloadedCb);
                MGPLogger.LogInfo("dev【直播】切播放场景contId：{0} mgbId:{1} startTime:{2} endTime:{3} currTime:{4}", HistoryData.contentId, HistoryData.mgdbId, startTime, endTime,HistoryData.currTime);
                break;

            default:
                Action loadedCb = () =>
                {
                    VideoSourceAdapter.Create()
                   .SetContId(HistoryData.contentId)
                   .SetName(HistoryData.contName)
                   .SetAssetId(HistoryData.mId.ToString())
                   .SetSeekTime(HistoryData.currTime)
                   .SetEpisode(HistoryData.episode)
                   .Save();
                };
                bundle.Put<Action>("Loaded_Callback", loadedCb);
                MGPLogger.LogInfo("dev【点播】切播放场景contId：{0} contName:{1}", HistoryData.contentId, HistoryData.contName);
                break;
        }
        Singleton<WindowManager>.Instance.ShowPage(PageID.VideoPlayWindow, bundle, new FadeInAnim(), new FadeOutAnim());
    }
}
