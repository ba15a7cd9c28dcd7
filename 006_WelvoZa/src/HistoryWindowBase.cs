/*
 * Base for editable list windows over an EnhancedScroller. Init binds the scroller once, makes the
 * window its data delegate, and resets editing, pull state and both lists. Subclasses fill
 * historyDataList in CloneItem, size and build cells, and delete items. Cells call IsSelected and
 * OnItemSelect, which keep deleteHistoryCellList and deletCountTemp in step.
 * RefreshMarqueeItemState switches editing and redraws visible cells, and SetScrollRectTransform
 * shifts the list bottom relative to the offset saved on first use. The wifi observer is
 * registered only between OnWindowShow and OnWindowHide.
 */
using System.Collections.Generic;
using EnhancedUI.EnhancedScroller;
using IxvoRa.Class;
using IxvoRa.UI.PullRefresh;
using UnityEngine;

/// <summary>
/// 播放历史、收藏这类可编辑列表窗口的基类：持有列表数据与待删除的选择、编辑状态和拉取方式，
/// 把 EnhancedScroller 的代理与事件接到子类，网络变化时交给 ChangeWifiState。
/// 子类负责取数据（CloneItem 刷新列表）、删除、以及各按钮的界面。
/// </summary>
public abstract class HistoryWindowBase<T> : WindowBase, IEnhancedScrollerDelegate where T : class
{
    /// <summary>
    /// Watched only while the window is shown; the handler ChangeWifiState does nothing unless a
    /// subclass overrides it.
    /// </summary>
    private const string WIFI_CHANGED = "Changed_state_wifi_PBRequest";

    public EnhancedScroller scroller;

    public PullRefreshView pullRefreshView;

    /// <summary>
    /// 列表条目的预制体
    /// </summary>
    public EnhancedScrollerCellView cellViewPrefab;

    /// <summary>
    /// 分组标题的预制体（播放历史按日期分组时用）
    /// </summary>
    public EnhancedScrollerCellView headerCellViewPrefab;

    /// <summary>
    /// 编辑状态下列表底部让出的高度（给编辑按钮栏）
    /// </summary>
    public float editorBottomSpace = 120f;

    /// <summary>
    /// 列表显示的数据（播放历史里含分组标题）
    /// </summary>
    protected List<T> historyDataList = new List<T>();

    /// <summary>
    /// 编辑状态下选中、待删除的数据
    /// </summary>
    protected List<T> deleteHistoryCellList = new List<T>();

    /// <summary>
    /// Cells read this through Editor to decide how to draw; RefreshMarqueeItemState, Init and
    /// PageInit change it.
    /// </summary>
    protected EditorState editor = EditorState.DEFAULT;

    protected PullDownRefreshState pullDownState = PullDownRefreshState.DEFAULT;

    /// <summary>
    /// 待删除的条数：删除后重新加载时，滚动位置按它往回收
    /// </summary>
    protected int deletCountTemp = 0;

    protected HistoryBusiness historyBusiness;

    /// <summary>
    /// 实现了 IHistoryWindow 的子类把自己放在这里，窗口回到栈顶时被通知刷新
    /// </summary>
    protected IHistoryWindow IHistoryWindows;

    /// <summary>
    /// Keeps the scroller handlers from being added twice when Init runs again.
    /// </summary>
    private bool scrollerBound;
    /// <summary>
    /// The offsetMin saved on the first SetScrollRectTransform call is the base for later shifts,
    /// so repeated edit toggles do not add up.
    /// </summary>
    private bool scrollRectOffsetSaved;
    private Vector2 scrollRectOffsetMin;

    public EditorState Editor
    {
        get { return editor; }
    }

    #region Window级生命周期

    protected override void OnWindowShow()
    {
        NotificationCenter.Instance.AddObsever(WIFI_CHANGED, ChangeWifiState);
    }

    protected override void OnWindowHide()
    {
        NotificationCenter.Instance?.RemoveObsever(WIFI_CHANGED, ChangeWifiState);
    }

    public override void OnWindowResume()
    {
        base.OnWindowResume();
        // Null unless a subclass assigns itself; if it has, resuming the window triggers its
        // RefreshWindow.
        IHistoryWindows?.RefreshWindow();
    }

    #endregion

    /// <summary>
    /// 取业务、接上列表代理，并回到非编辑状态
    /// </summary>
    public virtual void Init()
    {
        if (historyBusiness == null)
        {
            // Fetched on the first Init and reused on later calls.
            historyBusiness = Singleton<BusinessManager>.Instance.GetBusiness<HistoryBusiness>(BusinessName.HistoryBusiness);
        }
        if (scroller != null && !scrollerBound)
        {
            // The scroller's events are multicast so PullRefreshView can listen to the same
            // scrolling.
            scrollerBound = true;
            scroller.cellViewWillRecycle += CellViewWillRecycle;
            scroller.scrollerScrolled += ScrollerScrolled;
        }
        if (scroller != null)
        {
            // The delegate is reassigned on every Init, outside the once-only guard.
            scroller.Delegate = this;
        }
        editor = EditorState.DEFAULT;
        pullDownState = PullDownRefreshState.DEFAULT;
        deletCountTemp = 0;
        deleteHistoryCellList.Clear();
        // Both lists are emptied but the scroller is not reloaded here, so visible cells change
        // only after the subclass reloads.
        historyDataList.Clear();
    }

    /// <summary>
    /// 页面重置：退出编辑，清空选择
    /// </summary>
    protected virtual void PageInit()
    {
        editor = EditorState.DEFAULT;
        deleteHistoryCellList.Clear();
        deletCountTemp = 0;
        // Puts the list bottom back at the saved offset.
        SetScrollRectTransform(false);
    }

    #region ScrollView

    protected abstract void CloneItem(List<T> histories);

    public virtual int GetNumberOfCells(EnhancedScroller scroller)
    {
        // One cell per entry, group headers included, since headers live in the same list.
        return historyDataList.Count;
    }

    public abstract float GetCellViewSize(EnhancedScroller scroller, int dataIndex);

    public abstract EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex);

    protected virtual void CellViewWillRecycle(EnhancedScrollerCellView cellView)
    {
    }

    protected virtual void ScrollerScrolled(EnhancedScroller scroller, Vector2 val, float scrollPosition)
    {
    }

    /// <summary>
    /// 编辑状态变化后刷新可见条目（条目从窗口读编辑状态和是否被选中）
    /// </summary>
    protected void RefreshMarqueeItemState(int state)
    {
        // RefreshActiveCellViews redraws only the cells on screen; recycled cells pick up the new
        // state when they are next fetched.
        editor = (EditorState)state;
        if (scroller != null)
        {
            scroller.RefreshActiveCellViews();
        }
    }

    /// <summary>
    /// 编辑时列表底边上移 editorBottomSpace 给编辑按钮栏让位，退出编辑时还原
    /// </summary>
    protected void SetScrollRectTransform(bool isEditing)
    {
        if (scroller == null)
        {
            return;
        }
        RectTransform rectTransform = scroller.GetComponent<RectTransform>();
        if (rectTransform == null)
        {
            return;
        }
        if (!scrollRectOffsetSaved)
        {
            scrollRectOffsetSaved = true;
            scrollRectOffsetMin = rectTransform.offsetMin;
        }
        // Example: with a saved offsetMin of (0, 40) and editorBottomSpace 120, the result is (0,
        // 160) while editing and (0, 40) afterwards.
        rectTransform.offsetMin = isEditing ? scrollRectOffsetMin + new Vector2(0, editorBottomSpace) : scrollRectOffsetMin;
    }

    #endregion

    #region 编辑

    /// <summary>
    /// 条目是否在待删除的选择里
    /// </summary>
    public bool IsSelected(T data)
    {
        // List.Contains uses Equals, which for a class T means reference identity unless T
        // overrides it.
        return data != null && deleteHistoryCellList.Contains(data);
    }

    /// <summary>
    /// 编辑状态下条目被勾选或取消勾选
    /// </summary>
    public void OnItemSelect(T data, bool isSelect)
    {
        if (data == null)
        {
            return;
        }
        if (isSelect)
        {
            // A repeated select is ignored, so the list holds distinct items only.
            if (!deleteHistoryCellList.Contains(data))
            {
                deleteHistoryCellList.Add(data);
            }
        }
        else
        {
            deleteHistoryCellList.Remove(data);
        }
        // Example: selecting A and then B gives 2; deselecting A afterwards gives 1.
        deletCountTemp = deleteHistoryCellList.Count;
        // Hook for subclasses to update their delete buttons; empty by default.
        RefreshEditorGroupBtnState();
    }

    protected abstract void DeleteHistory();

    protected abstract void DeletAllHistory();

    protected virtual void RefreshEditorGroupBtnState()
    {
    }

    #endregion

    protected virtual void OnRelease()
    {
    }

    protected virtual void CheckPageInfo(int count)
    {
    }

    protected virtual void OnRefreshNetwork()
    {
    }

    /// <summary>
    /// 网络状态变化（消息 Changed_state_wifi_PBRequest）
    /// </summary>
    protected virtual void ChangeWifiState(AbstractNotificationMessage handler)
    {
    }
}
