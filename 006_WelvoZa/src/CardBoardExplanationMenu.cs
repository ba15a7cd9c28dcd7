/*
 * Shows a paged, scrolling list of entries from one of three lists in a recommend model, chosen by
 * tab. GetExplationAndReplayData stores the model and builds tab labels only for lists with enough
 * entries. SwitchTab, subscribed to the tab bar, points currentDataModels and currentType at the
 * chosen list, then RefreshPanelData shows or hides the panel and reloads the scroller. The class
 * is the scroller's delegate, so GetNumberOfCells and GetCellView read currentDataModels on every
 * reload. Init must run before use, and Release, also called from OnDestroy, undoes its
 * subscriptions.
 */
using EnhancedUI.EnhancedScroller;
using LorroLin;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CardBoardExplanationMenu : MonoBehaviour, IEnhancedScrollerDelegate
{
    public EnhancedScrollerCellView cellViewPrefab;

    public EnhancedScroller enhancedScroller;


    public Button preButton;
    public Button nextButton;

    public PageNumber pageNumber;

    public PageNumberProgressBar pageNumberBar;

    public TabNavBar tabNavBar;

    /// <summary>
    /// Entries per page, used both to count pages and to find the data index that a page jump
    /// scrolls to.
    /// </summary>
    public int onePageItemNumber = 5;

    private List<WelvoZa.LivingRecommendDataModel> currentDataModels = new List<WelvoZa.LivingRecommendDataModel>();

    private int currentPage;

    /// <summary>
    /// Time in milliseconds of the last accepted up click; up and down clicks are each throttled
    /// separately against clickIntervalTime.
    /// </summary>
    private long lastPressUpBtnClickTime;

    private long lastDownBtnClickTime;

    private const long clickIntervalTime = 500;

    private int totalPage;

    /// <summary>
    /// Set to 0, 1 or 2 in SwitchTab for the chosen list, and passed to each cell along with its
    /// entry.
    /// </summary>
    public int currentType = 0;
    private WelvoZa.LivingRecommendModel _LivingRecommendModel;

    public void Init()
    {
        enhancedScroller.Delegate = this;
        pageNumber?.PageDownButton?.onClick.AddListener(NextBtn);
        pageNumber?.PageUpButton?.onClick.AddListener(PreBtn);
        pageNumber.OnPageNumChanged += pageNumberBar.UpdateProgressBar;
        enhancedScroller.cellViewWillRecycle += CellViewWillRecycle;
    }
    public void GetExplationAndReplayData(WelvoZa.LivingRecommendModel livingRecommendModel)
    {
        _LivingRecommendModel = livingRecommendModel;
        currentDataModels = new List<WelvoZa.LivingRecommendDataModel>();

        List<string> navNames = new List<string>();
        navNames.Clear();
        // The first and third lists get a tab only with two or more entries, and the replay list
        // with one or more; the labels must match the cases in SwitchTab.
        if (livingRecommendModel.explanationList?.Count > 1)
        {
            navNames.Add("多视角");
        }
        if (livingRecommendModel.replayList?.Count > 0)
        {
            navNames.Add("精彩回顾");
        }
        if (livingRecommendModel.commentaryList?.Count > 1)
        {
            navNames.Add("多解说");
        }

        // With no labels the tab bar is left untouched, so no list is selected and the panel isn't
        // refreshed here.
        if (navNames.Count > 0)
        {
            tabNavBar.OnSwitchStringTabEvent += SwitchTab;
            tabNavBar.SetDefaultIndex(0);
            tabNavBar.SetData(navNames);
        }

    }
    private void SwitchTab(string name)
    {
        switch (name)
        {
            case "多视角":
                // The list is referenced, not copied, so currentDataModels shares the model's
                // list, and the next load replaces the reference rather than emptying that list.
                currentDataModels = _LivingRecommendModel.explanationList;
                currentType = 0;
                break;
            case "精彩回顾":
                currentDataModels = _LivingRecommendModel.replayList;
                currentType = 1;
                break;
            case "多解说":
                currentDataModels = _LivingRecommendModel.commentaryList;
                currentType = 2;
                break;
            // An unknown label falls back to the first list.
            default:
                currentDataModels = _LivingRecommendModel.explanationList;
                currentType = 0;
                break;
        }
        tabNavBar.SetSelectBG(name);

        RefreshPanelData();
    }
    /// <summary>
    /// ShowThisPanel runs first, and a null or empty list is then hidden here; this matters for a
    /// null list, which ShowThisPanel lets through.
    /// </summary>
    public void RefreshPanelData()
    {
        ShowThisPanel();
        if (currentDataModels?.Count > 0)
        {
            RefreshUI();
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
    #region  panel
    /// <summary>
    /// &amp;&amp; binds tighter than ||, so the panel is hidden for a live video whose start time
    /// is still ahead, or for any trailer. Otherwise it is hidden only for a count of zero, since
    /// null?.Count == 0 is false.
    /// </summary>
    public void ShowThisPanel()
    {
        //直播预告影视官方预览 不显示说明面板
        if (VideoSourceAdapter.currentVideo.sourceEnum == PlaySourceEnum.Live && VideoSourceAdapter.currentVideo.startTime > CommonUtils.GetTimeStampMiliseconds() || VideoSourceAdapter.currentVideo.sourceEnum == PlaySourceEnum.Trailer)
        {
            gameObject.SetActive(false);
            return;
        }
        if (currentDataModels?.Count == 0)
        {
            gameObject.SetActive(false);
            return;
        }
        gameObject.SetActive(true);
    }
    public void CloseThisPanel()
    {
        gameObject.SetActive(false);
    }
    #endregion
    /// <summary>
    /// ReloadData makes the scroller query the delegate methods below again, and UpdatePageNumber
    /// then resets the display to page 0.
    /// </summary>
    public void RefreshUI()
    {
        enhancedScroller.ReloadData();
        UpdatePageNumber();
        MGPLogger.LogInfo("Explanation Count" + currentDataModels.Count);
    }

    /// <summary>
    /// Takes a pooled or new cell from the scroller, binds the entry at dataIndex with currentType,
    /// and keeps x and y but sets local z to 0.
    /// </summary>
    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        CardBoardExplanationItem cellView = scroller.GetCellView(cellViewPrefab) as CardBoardExplanationItem;

        cellView.SetData(currentDataModels[dataIndex], currentType);

        var localPosition = cellView.transform.localPosition;

        cellView.transform.localPosition = new Vector3(localPosition.x, localPosition.y, 0f);


        return cellView;
    }

    /// <summary>
    /// Every cell has the same fixed size of 130, whatever its data.
    /// </summary>
    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        return 130f;
    }

    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        return currentDataModels.Count;
    }

    /// <summary>
    /// Clears a cell before the scroller reuses it; cells of any other type are skipped.
    /// </summary>
    private void CellViewWillRecycle(EnhancedScrollerCellView cellView)
    {
        CardBoardExplanationItem im = cellView as CardBoardExplanationItem;
        if (im)
        {
            im.ResetCellView();
        }
    }

    public void PreBtn()
    {
        // Clicks within 500 ms of the last accepted up click are ignored; the timestamp is updated
        // even when already on page 0.
        if (CommonUtils.GetTimeStampMiliseconds() - lastPressUpBtnClickTime < clickIntervalTime) return;
        lastPressUpBtnClickTime = CommonUtils.GetTimeStampMiliseconds();

        if (currentPage == 0) return;

        currentPage--;

        // Example: from page 2 with 5 per page, currentPage becomes 1 and the scroller jumps to
        // index 5.
        int scrollToIndex = currentPage * onePageItemNumber;

        enhancedScroller.JumpToDataIndex(scrollToIndex);
        pageNumber.SetData(currentPage, totalPage);

        SetPageUpDownBtnState();
    }
    public void NextBtn()
    {
        if (CommonUtils.GetTimeStampMiliseconds() - lastDownBtnClickTime < clickIntervalTime) return;
        lastDownBtnClickTime = CommonUtils.GetTimeStampMiliseconds();

        // Pages run from 0 to totalPage - 1. With 12 entries and 5 per page there are 3 pages, and
        // moving from page 1 to page 2 jumps to index 10.
        if (currentPage >= totalPage - 1) return;

        currentPage++;

        int scrollToIndex = currentPage * onePageItemNumber;

        enhancedScroller.JumpToDataIndex(scrollToIndex);
        pageNumber.SetData(currentPage, totalPage);

        SetPageUpDownBtnState();
    }
    /// <summary>
    /// Up is disabled on page 0 and down on the last page, so with a single page both are disabled.
    /// Before UpdatePageNumber has run, totalPage is 0 and both are disabled.
    /// </summary>
    private void SetPageUpDownBtnState()
    {
        if (pageNumber.PageUpButton != null)
        {
            pageNumber.PageUpButton.interactable = totalPage > 0 && currentPage != 0;
        }
        if (pageNumber.PageDownButton != null)
        {
            pageNumber.PageDownButton.interactable = totalPage > 0 && currentPage != totalPage - 1;
        }
    }
    private void UpdatePageNumber()
    {
        currentPage = 0;
        // The float cast matters because integer division would cut 12 / 5 to 2. Example: 12 / 5 =
        // 2.4 rounds up to 3 pages, while an empty list gives 0, which is raised to 1.
        totalPage = Mathf.CeilToInt((float)currentDataModels.Count / onePageItemNumber);
        if (totalPage == 0)
        {
            totalPage = 1;
        }

        pageNumber?.SetData(0, totalPage);
        pageNumberBar.ReLoadProgressBar(totalPage);
        SetPageUpDownBtnState();
    }

    /// <summary>
    /// Removes every listener on the page buttons, not only the two added in Init, and detaches the
    /// scroller delegate and the recycle and tab handlers.
    /// </summary>
    public void Release()
    {
        pageNumber?.PageUpButton?.onClick.RemoveAllListeners();
        pageNumber?.PageDownButton?.onClick.RemoveAllListeners();
        pageNumber.OnPageNumChanged -= pageNumberBar.UpdateProgressBar;
        enhancedScroller.Delegate = null;
        enhancedScroller.cellViewWillRecycle -= CellViewWillRecycle;
        tabNavBar.OnSwitchStringTabEvent -= SwitchTab;
    }
    void OnDestroy()
    {
        Release();
    }
}
