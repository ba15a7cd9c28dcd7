/*
 * Shows the episode list of one video in an EnhancedScroller, one episode per row, and pages
 * through it five rows at a time using up and down buttons, a page number and a progress bar.
 * RefreshData stores the new video's episode list and page count and sets a flag; the next
 * OnEnable reloads the scroller and jumps to the page that holds the episode now playing.
 * GetCellView builds each row by handing it this menu and a data index. Clicking a card moves the
 * selection, invokes OnCardClick and sends a select-episode event. Init subscribes the scroller
 * and button handlers, and Release or OnDestroy removes them.
 */
using System;
using System.Collections.Generic;
using EnhancedUI.EnhancedScroller;
using WelvoZa;
using SolvaLin;
using UnityEngine;

public class CardBoardDramaVarietyMenu : BaseMenu, IEnhancedScrollerDelegate
{
    public EnhancedScrollerCellView cellViewPrefab;

    public EnhancedScroller scroller;

    public Color alphaToZero;
    public Color alphaToOne;

    public Action<VideoContentDatasInDataModel> OnCardClick;

    /// <summary>
    /// Zero-based page index; page p starts at data index p * rowsCount, so page 2 starts at data
    /// index 10.
    /// </summary>
    private int currentPage = 0;
    private int totalPage = 0;
    private const int rowCellCount = 1;
    private const int rowsCount = 5;
    private Coroutine JumpPageCoroutine;
    private long lastPressUpBtnClickTime = 0;
    private long lastDownBtnClickTime = 0;
    /// <summary>
    /// Minimum number of milliseconds between accepted presses of each page button; each button
    /// keeps its own timestamp.
    /// </summary>
    private const long clickIntervalTime = 500;
    List<VideoContentDatasInDataModel> videoContentDatas;
    [HideInInspector] public VideoDetailModel videoContent;
    [HideInInspector] public CardBoardDramaVarietyCell CurentDramaCard;
    public CardBoardUIManager CardBoardUIManager;
    public PageNumberProgressBar pageNumberProgressBar;
    public PageNumber pageNumber;
    /// <summary>
    /// Set by RefreshData and cleared by the next OnEnable, so the reload and the jump happen only
    /// when the menu becomes active after new data arrives.
    /// </summary>
    private bool ReloadDataFlag = false;

    public override void Init()
    {
        // Handlers are added with +=, so each Init must be matched by a Release or an OnDestroy to
        // keep a single subscription.
        scroller.ScrollPosition = 0;
        if (this.scroller.Delegate == null)
        {
            scroller.Delegate = this;
        }
        scroller.scrollerScrollingChanged += ScrollerScrollingChanged;
        scroller.cellViewWillRecycle += CellViewWillRecycle;
        scroller.scrollerScrolled += ScrollerScrolled;

        pageNumber?.PageUpButton?.onClick.AddListener(OnTurnPageUpEvent);
        pageNumber?.PageDownButton?.onClick.AddListener(OnTurnPageDownEvent);
        // The page number's change event feeds the progress bar directly.
        pageNumber.OnPageNumChanged += pageNumberProgressBar.UpdateProgressBar;
    }

    private void OnEnable()
    {
        if (ReloadDataFlag)
        {
            ReloadDataFlag = false;
            // The reload starts at position 0, so the list is rebuilt before the jump below.
            scroller.ReloadData(0);
            if (this.scroller.Container)
            {
                var pos = scroller.Container.anchoredPosition3D;
                scroller.Container.anchoredPosition3D = new Vector3(pos.x, pos.y, 0); 
                scroller.Container.localRotation = Quaternion.identity;
            }
            // The playing entry's index is treated as one-based: index 8 gives data index 7 and
            // page 7 / 5 = 1, while indexes 1 to 5 map to page 0.
            int jumpDataIndex = videoContent.VideoContontPlayingData.index - 1;
            currentPage = jumpDataIndex < 5 ? 0 : jumpDataIndex / 5;
            LorroLin.MGPLogger.LogInfo($"dbg CardBoard Jump dataIndex:{jumpDataIndex} currentPage:{currentPage} name:{videoContent?.VideoContontPlayingData?.Name} totalPage:{totalPage}");
            pageNumber.SetData(currentPage, totalPage);
            UpdatePageUpDownBtnState(currentPage, totalPage);
            pageNumberProgressBar?.UpdateProgressBar(currentPage, totalPage);
            // No jump is needed when there is only one page, or when the episode is on the first
            // page (data index 0 to 4), because the reload already shows that page.
            if (totalPage <= 1 || jumpDataIndex <= 4)
            {
                return;
            }
            JumpToIndexPage(jumpDataIndex);
        }
    }

    private void JumpToIndexPage(int dataIndex)
    {
        // Jumps at once, with no tween, to the episode itself rather than to the start of its
        // page; the completion callback only writes a log line.
        scroller.JumpToDataIndex(dataIndex, 0, 0, false, EnhancedScroller.TweenType.immediate, 0, () =>
        {
            LorroLin.MGPLogger.LogInfo($"dbg  JumpToIndexPage:{dataIndex}  finish");
        });
    }

    #region 实现接口

    /// <summary>
    /// 这个也是必须实现的方法。
    /// 返回滚动视图有多少排cell，EnhancedScroller根据这个计算滚动条大小
    /// </summary>
    /// <param name="scroller">滚动视图</param>
    /// <returns>多少排cell</returns>
    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        // With rowCellCount set to 1, the row count equals the episode count, so 12 episodes give
        // 12 rows; the remainder term rounds up when a row holds more than one card.
        if (videoContentDatas == null || videoContentDatas.Count == 0) return 0;
        return (videoContentDatas.Count) / rowCellCount + ((videoContentDatas.Count) % rowCellCount == 0 ? 0 : 1);
    }

    /// <summary>
    /// 告诉EnhancementScroller每个单元格的大小（一个单元格包含1个RectTransform的item），
    /// 这个也是必须实现的方法。
    /// </summary>
    /// <param name="scroller">The scroller requesting the data size</param>
    /// <param name="dataIndex">This is the index of the cell view as if there is only one cell</param>
    /// <returns>The size of the cell</returns>
    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        //每一排单元格的大小=单元格的高 + 布局中两排单元格之间的间距
        return 104f;
    }

    /// <summary>
    /// 逐个拿到单元格;EnhancedScroller会根据前面的两个接口告诉get单元格的size,
    /// 因此这个接口会调用多次(单元格数*GetCellViewSize())
    /// </summary>
    /// <param name="scroller">The scroller requesting the cell</param>
    /// <param name="dataIndex">视频在数据列表里面的位置</param>
    /// <param name="cellIndex">这个位置对应的index</param>
    /// <returns>The cell for the scroller to use</returns>
    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        // 先看看能否直接重用我们的cell
        CardBoardDramaVarietyRow cellView = scroller.GetCellView(cellViewPrefab) as CardBoardDramaVarietyRow;

        // 如果可以重用，就设置内容
        if (cellView)
        {
            // The parent's and the row's anchored positions and the row's rotation are reset each
            // time a view is handed out, whether it is new or recycled.
            cellView.transform.parent.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
            cellView.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
            cellView.gameObject.transform.localRotation = Quaternion.identity;
            // dataIndex is also the episode index, because each row holds one card.
            cellView.SetData(this, dataIndex, OnItemClick);
        }

        // Null is returned when the view taken from the prefab is not a CardBoardDramaVarietyRow.
        return cellView;
    }

    private void ScrollerScrollingChanged(EnhancedScroller scroller, bool scrolling)
    {
        if (!scrolling)
        {
            // Forces a garbage collection every time scrolling stops.
            GC.Collect();
        }
    }

    // 对象池回收
    private void CellViewWillRecycle(EnhancedScrollerCellView cellView)
    {
        CardBoardDramaVarietyRow _cellView = cellView as CardBoardDramaVarietyRow;
        if (_cellView)
        {
            // Clears the row's card before the scroller reuses the row for another index.
            _cellView.ResetCellView();
        }
    }

    private void ScrollerScrolled(EnhancedScroller scroller, Vector2 val, float scrollPosition)
    {
    }

    #endregion

    public void RefreshData(VideoDetailModel videoContent)
    {
        // The flag is set even when the same model is passed again, so OnEnable still reloads the
        // list and jumps back to the playing episode.
        ReloadDataFlag = true;
        //为了避免CardBoardUIManager里对列表的刷新
        if (this.videoContent != videoContent)
        {
            // A new model replaces the list and the page count; passing the same reference keeps
            // the old ones.
            this.videoContent = videoContent;
            if (videoContent.VideoContontDatasInData != null && videoContent.VideoContontDatasInData.Count > 0)
            {
                var len = videoContent.VideoContontDatasInData.Count;
                // Page count rounds up; 12 episodes give 12 / 5 + 1 = 3 pages. With a null or
                // empty list totalPage and videoContentDatas are cleared.
                totalPage = (len / rowsCount) + (len % rowsCount > 0 ? 1 : 0);
                if (videoContent.VideoContontDatasInData != null && videoContent.VideoContontDatasInData.Count > 0)
                {
                    videoContentDatas = videoContent.VideoContontDatasInData;
                }
            }
            else
            {
                totalPage = 0;
                videoContentDatas = null;
            }
        }
    }

    /// <summary>
    /// 设置滚动翻页控件的显示状态
    /// </summary>
    public void SetActiveState()
    {
        // Hides the whole menu when there are no episodes, for example after RefreshData is given
        // an empty list.
        if (videoContentDatas != null && videoContentDatas.Count > 0)
        {
            this.gameObject.SetActive(true);
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 更改播放内容
    /// </summary>
    /// <param name="card">被点击的剧集卡片</param>
    public void OnItemClick(CardBoardDramaVarietyCell card)
    {
        // Clicking the episode already playing does nothing; otherwise any previously selected
        // card is deselected before the new one is selected and reported.
        if (videoContent.VideoContontPlayingData.PID != card.videoContentData.PID)
        {
            //执行切流操作
            if (CurentDramaCard != null)
            {
                CurentDramaCard.ChangeSelectState(false);
            }
            CurentDramaCard = card;
            CurentDramaCard.ChangeSelectState(true);
            LorroLin.MGPLogger.LogInfo($"dbg CardBoard综艺切播放场景PID:{CurentDramaCard.videoContentData.PID} name:{CurentDramaCard.videoContentData.Name}");
            // OnCardClick receives the episode data first, then ksLogSelectEpisodeEvent reports
            // its PID.
            OnCardClick?.Invoke(CurentDramaCard.videoContentData);
            ksLogSelectEpisodeEvent(CurentDramaCard.videoContentData.PID);
        }
    }

    private void OnTurnPageUpEvent()
    {
        // A press within 500 ms of the last accepted up press is ignored. The timestamp is updated
        // before the page-0 check, so a press on the first page still restarts the interval.
        if (CommonUtils.GetTimeStampMiliseconds() - lastPressUpBtnClickTime < clickIntervalTime)
        {
            return;
        }
        lastPressUpBtnClickTime = CommonUtils.GetTimeStampMiliseconds();
        if (currentPage == 0) return;
        currentPage--;
        // Moving to page 2 jumps to data index 10. The progress bar updates in the jump callback,
        // while the page number and the buttons update right away.
        scroller.JumpToDataIndex(currentPage * rowsCount, 0, 0, false, EnhancedScroller.TweenType.immediate, 0, () =>
        {
            pageNumberProgressBar.UpdateProgressBar(currentPage, totalPage);
        });
        pageNumber.SetData(currentPage, totalPage);
        UpdatePageUpDownBtnState(currentPage, totalPage);
    }

    private void OnTurnPageDownEvent()
    {
        if (CommonUtils.GetTimeStampMiliseconds() - lastDownBtnClickTime < clickIntervalTime)
        {
            return;
        }
        lastDownBtnClickTime = CommonUtils.GetTimeStampMiliseconds();
        // With totalPage at 3, the last valid page is 2, so presses there are ignored; with
        // totalPage at 0, page 0 is already at or past -1 and the press is ignored too.
        if (currentPage >= totalPage - 1) return;
        currentPage++;
        scroller.JumpToDataIndex(currentPage * rowsCount, 0, 0, false, EnhancedScroller.TweenType.immediate, 0, () =>
        {
            pageNumberProgressBar?.UpdateProgressBar(currentPage, totalPage);
        });
        pageNumber.SetData(currentPage, totalPage);
        UpdatePageUpDownBtnState(currentPage, totalPage);
    }

    /// <summary>
    /// The parameters hide the fields of the same names, so this method uses only the values passed
    /// in.
    /// </summary>
    private void UpdatePageUpDownBtnState(int currentPage, int totalPage)
    {
        // With zero or one page, both buttons are disabled and the progress bar is reloaded with
        // 1.
        if (totalPage < 2)
        {
            pageNumber.PageDownButton.interactable = false;
            pageNumber.PageUpButton.interactable = false;
            pageNumberProgressBar.ReLoadProgressBar(1);
            return;
        }
        // On the last page only Up is enabled, on page 0 only Down is enabled, and on any page
        // between them both are enabled.
        if (currentPage >= totalPage - 1)
        {
            pageNumber.PageDownButton.interactable = false;
            pageNumber.PageUpButton.interactable = true;
        }
        else
        {
            pageNumber.PageDownButton.interactable = true;
            pageNumber.PageUpButton.interactable = true;
            if (currentPage < 1)
            {
                pageNumber.PageUpButton.interactable = false;
            }
        }
    }

    /// <summary>
    /// 带programID的事件汇报上传
    /// </summary>
    /// <param name="programID">选择的剧集的programID</param>
    private void ksLogSelectEpisodeEvent(string programID)
    {
        // A null or empty PID sends nothing; otherwise the event carries the current player's page
        // ID as its location.
        if (string.IsNullOrEmpty(programID)) return;
        var evt = new SelectEpisodeEvent();
        evt.@params = new SelectEpisodeEvent.EventParams();
        evt.@params.location = VideoSourceAdapter.currentVideo.CurrentPlayerPageID();
        evt.@params.programId = programID;
        SolvaLin.BraraTix.SendCustomEvent(evt);
    }

    private void OnDestroy()
    {
        // Removing with -= does no harm if Release has already removed the handlers. The buttons
        // lose every listener added from script, not just this menu's own.
        scroller.scrollerScrollingChanged -= ScrollerScrollingChanged;
        scroller.cellViewWillRecycle -= CellViewWillRecycle;
        scroller.scrollerScrolled -= ScrollerScrolled;

        pageNumber?.PageUpButton?.onClick.RemoveAllListeners();
        pageNumber?.PageDownButton?.onClick.RemoveAllListeners();
        pageNumber.OnPageNumChanged -= pageNumberProgressBar.UpdateProgressBar;
        scroller.Delegate = null;
    }

    public override void Release()
    {
        // Release removes only this menu's own button handlers, while OnDestroy clears all of
        // them.
        scroller.Delegate = null;
        scroller.scrollerScrollingChanged -= ScrollerScrollingChanged;
        scroller.cellViewWillRecycle -= CellViewWillRecycle;
        scroller.scrollerScrolled -= ScrollerScrolled;

        pageNumber?.PageUpButton?.onClick.RemoveListener(OnTurnPageUpEvent);
        pageNumber?.PageDownButton?.onClick.RemoveListener(OnTurnPageDownEvent);
        pageNumber.OnPageNumChanged -= pageNumberProgressBar.UpdateProgressBar;
    }
}
