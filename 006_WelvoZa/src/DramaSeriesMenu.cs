/*
 * Episode picker shown as a scrolling list of rows with five cards each, with this menu acting as
 * the scroller's delegate. RefreshData reloads the rows for a new content model and scrolls toward
 * the playing episode. When the object is inactive, the scroll is deferred to OnEnable. A card
 * click highlights the card, fetches that episode's content and play URL, and marks the next
 * content change so that change neither reloads nor rescrolls the list.
 */
using System.Collections;
using System.Collections.Generic;
using IxvoRa.Class;
using UnityEngine;
using UnityEngine.UI; 
using EnhancedUI.EnhancedScroller;
using WelvoZa;
using LorroLin;
using SolvaLin;

public class DramaSeriesMenu : BaseMenu,IEnhancedScrollerDelegate
{
    public EnhancedScrollerCellView cellViewPrefab;
    public EnhancedScroller scroller; 
    /// <summary>
    /// Cards per row; used both for the row count and for each row's first card index.
    /// </summary>
    private int rowCount = 5;
    private bool needRefresh = true;
    public VideoDetailModel videoContent;
    public DramaCard CurentDramaCard;

    /// <summary>
    /// 是否需要跳转到第几行
    /// </summary>
    private bool needJumpTargetIndex;

    /// <summary>
    /// Row the list was last positioned at. It is kept across refreshes so the view only moves when
    /// the playing episode is far from it.
    /// </summary>
    private int lastDataStartIndex;

    public override void Init()
    {
        
    }
    private void Awake()
    {
        scroller.Delegate = this;
    }

    private void OnEnable()
    {
        if (needJumpTargetIndex)
        {
            // Coroutines cannot start on an inactive object, so a jump requested while the menu
            // was hidden runs here.
            StartCoroutine(JumpToTargetIndex());
            needJumpTargetIndex = false;
        }
    }

    IEnumerator JumpToTargetIndex()
    {
        yield return null;
        yield return null;
        // Two frames pass before the jump. Example: episode 33 gives row 6; with
        // lastDataStartIndex at 0 that is more than 5 rows away, so the list jumps to row 6.
        // Episode 7 (row 1) keeps row 0.
        int index = (videoContent.VideoContontPlayingData.index - 1) / rowCount;
        if (index < lastDataStartIndex || index - lastDataStartIndex > 5)
        {
            lastDataStartIndex = index;
        }

        scroller.JumpToDataIndex(lastDataStartIndex);
    }

    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        if (videoContent == null || videoContent.TotalCount == 0)
        {
            return 0;
        }

        // Ceiling division: 12 episodes give 2 full rows plus 1 partial row, 3 rows in all. A null
        // model or a zero total gives no rows.
        return videoContent.TotalCount / rowCount + (videoContent.TotalCount % rowCount == 0 ? 0 : 1);
    }
    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {

        return 104;
    }

    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        DramaCardRow CellView = scroller.GetCellView(cellViewPrefab) as DramaCardRow;
        // Passes each row's first card index; row 2 starts at card 10.
        CellView.SetData(this, dataIndex * rowCount, OnCardClick);
        return CellView;
    }

    public void RefreshData(VideoDetailModel videoContent)
    {
        if (this.videoContent != videoContent)
        {
            this.videoContent = videoContent;
            if (videoContent.VideoContontDatasInData != null && videoContent.VideoContontDatasInData.Count > 0)
            {
                // needRefresh is false only after a card click. The first differing model that
                // follows skips the reload and jump once and re-arms the flag.
                if (needRefresh)
                {
                    scroller.ReloadData();
                    if (gameObject.activeInHierarchy)
                    {
                        StartCoroutine(JumpToTargetIndex());
                        needJumpTargetIndex = false;
                    }
                    else
                    {
                        needJumpTargetIndex = true;
                    }
                }
                else
                {
                    needRefresh = true;
                }
            }
        }
    }

    
    public void OnCardClick(DramaCard card)
    {
        if (videoContent.VideoContontPlayingData.index != card.dramaNumber)
        {
            // Clicking the episode already playing does nothing. Otherwise the current scroll row
            // is saved for the next jump, and the episode is looked up by number, then by PID for
            // the play URL.
            lastDataStartIndex = scroller.StartDataIndex;
            needRefresh = false;
            if (CurentDramaCard != null)
            {
                CurentDramaCard.ChangeSelectState(false);
                CurentDramaCard.Name.fontStyle = FontStyle.Normal;
            }
            CurentDramaCard = card;
            VideoSourceAdapter.currentVideo.episode = card.dramaNumber;
            CurentDramaCard.ChangeSelectState(true);
            CurentDramaCard.Name.fontStyle = FontStyle.Bold;
            VideoWindowManager.Instance.GetVideoContentData(card.dramaNumber, (WelvoZa.VideoContentDatasInDataModel model) =>
            {
                VideoWindowManager.Instance.GetVideoContentData(model.PID, VideoWindowManager.Instance.GetVideoPlayUrl);
                ksLogSelectEpisodeEvent(model.PID);
            });
        }
    }

    private void ksLogSelectEpisodeEvent(string programID)
    {
        if (string.IsNullOrEmpty(programID))
        {
            return;
        }
        BraraTix.SendCustomEvent(new SelectEpisodeEvent()
        {
            @params = new SelectEpisodeEvent.EventParams()
            {
                location = VideoSourceAdapter.currentVideo.CurrentPlayerPageID(),
                programId = programID
            }
        });
    }

    public override void Release()
    {
    }
}
