/*
 * Scrollable episode picker for variety shows, shown over the horizontal player. It is the
 * EnhancedScroller delegate. RefreshData stores the detail model's episode list and reloads, and
 * the scroller then asks for the row count, a fixed 108 row height and one DramaSeriesRow per
 * index. On the first Show after new content, it hides the list background, waits two frames,
 * jumps to the playing episode and then fades the background in. Clicking a different episode
 * moves the highlight, asks VideoWindowManager to load it, sends an analytics event and hides the
 * menu.
 */
using EnhancedUI.EnhancedScroller;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using IxvoRa.Class;
using WelvoZa;
using IxvoRa.UI;
using DG.Tweening;
using IxvoRa.Method;
using System;
using LorroLin;

public class DramaSeriesVarietyShowMenu : BaseMenu, IEnhancedScrollerDelegate
{
    public EnhancedScrollerCellView cellViewPrefab;
    public EnhancedScroller scroller;
    public Color alphaToZero;
    public Color alphaToOne;
    #region 变量声明
    /// <summary>
    /// PID of the last episode picked in OnItemClick.
    /// </summary>
    string currSelectPID = "";
    // 当前页码
    private int currentPage;

    // 总共的页数
    private int totalPage;

    [HideInInspector]
    public DramCardCell CurentDramaCard; //当前视频的位置
    /// <summary>
    /// 每行多少个数据
    /// </summary>
    private const int rowCellCount = 1;
    /// <summary>
    /// 显示几行
    /// </summary>
    private const int rowsCount = 5;
    /// <summary>
    /// Handle of the running jump, so that a repeated Show can stop it before starting another.
    /// </summary>
    private Coroutine JumpPageCoroutine;
    //数据列表
    private List<VideoContentDatasInDataModel> videoContentDatas;
    //包含集数的视频详情
    public VideoDetailModel videoContent;

    public VideoPlayPageHorizontal videoPlayPage;
    #endregion

    public override void Init()
    {
        
    }
    // Use this for initialization
    void Start()
    {
        //以下设置非常重要，EnhancedScroller的回调函数是设置到这些组件上的
        scroller.Delegate = this;
        // These handlers are removed again in OnDestroy, so the scroller stops calling into this
        // menu once it is destroyed.
        scroller.scrollerScrollingChanged += ScrollerScrollingChanged;
        scroller.cellViewWillRecycle += CellViewWillRecycle;
        scroller.scrollerScrolled += ScrollerScrolled;

        // Starts scrolled to the top; for a vertical ScrollRect, 1 is the top.
        scroller.GetComponent<ScrollRect>().verticalNormalizedPosition = 1;
    }

    /// <summary>
    /// 菜单显示
    /// </summary>
    public override void Show()
    {
        // IsFirstEnter is set to true by the page for each new video. Only the first Show
        // positions the list; later ones keep the user's scroll position.
        var first = videoPlayPage.IsFirstEnter;
        // The background is transparent on first entry so the jump is not visible; JumpToIndexPage
        // fades it in afterwards.
        scroller.transform.parent.GetComponent<RawImage>().color = first ? alphaToZero : alphaToOne;
        base.Show();
        if (first)
        {
            videoPlayPage.IsFirstEnter = false;
            scroller.GetComponent<ScrollRect>().verticalNormalizedPosition = 1;
            // The playing item's index is reduced by one to get the data index, so index 3 jumps
            // to data index 2.
            int dataIndex = videoContent.VideoContontPlayingData.index - 1;
            
            MGPLogger.LogInfo("zqx  Jump dataIndex:{0}  name:{1} ", dataIndex, videoContent?.VideoContontPlayingData?.Name);
            if (JumpPageCoroutine != null)
            {
                StopCoroutine(JumpPageCoroutine);
            }
            JumpPageCoroutine = StartCoroutine(JumpToIndexPage(dataIndex));
        }

    }

    #region enhancedscroller callback
    /// <summary>
    /// 实例化一个cellview prefab
    /// </summary>
    /// <param name="scroller"></param>
    /// <param name="dataIndex"></param>
    /// <param name="cellIndex"></param>
    /// <returns></returns>
    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        //实例化
        DramaSeriesRow cellView = scroller.GetCellView(cellViewPrefab) as DramaSeriesRow;

        if (cellView)
        {
            cellView.transform.parent.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
            cellView.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
            // The scroller's dataIndex is passed as the row's start index; with one cell per row,
            // the two are the same.
            cellView.SetData(this, dataIndex,OnItemClick);
        }

        return cellView;
    }

    /// <summary>
    /// 设置每一行的高度
    /// </summary>
    /// <param name="scroller"></param>
    /// <param name="dataIndex"></param>
    /// <returns></returns>
    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        // Fixed row height; JumpToIndexPage computes offsets from the same 108 plus the scroller
        // spacing.
        return 108;
    }

    /// <summary>
    /// 告诉enhanced scroller有多少行
    /// </summary>
    /// <param name="scroller"></param>
    /// <returns></returns>
    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        if (videoContentDatas == null || videoContentDatas.Count == 0)
        {
            return 0;
        }
        else
        {
            // Ceiling division of items by rowCellCount. With rowCellCount 1, 7 episodes give 7/1
            // + 0 = 7 rows.
            return (videoContentDatas.Count / rowCellCount) + ((videoContentDatas.Count % rowCellCount == 0) ? 0 : 1);
        }
    }

    private void ScrollerScrollingChanged(EnhancedScroller scroller, bool scrolling)
    {
        // Forces a garbage collection when scrolling stops; as soon as the user starts scrolling,
        // the first-entry flag is cleared.
        if (!scrolling)
        {
            System.GC.Collect();
        }
        else
        {
            videoPlayPage.IsFirstEnter = false;
        }
    }

    /// <summary>
    /// 强制画面一息之间释放贴图内存
    /// </summary>
    /// <param name="cellView"></param>
    private void CellViewWillRecycle(EnhancedScrollerCellView cellView)
    {
        // Runs before a row is reused, so its thumbnail is released before the new binding loads
        // another one.
        DramaSeriesRow row = cellView as DramaSeriesRow;
        if (row)
        {
            row.ResetCellView();
        }
    }


    private void ScrollerScrolled(EnhancedScroller scroller, Vector2 val, float scrollPosition)
    {
    }
    #endregion

    /// <summary>
    /// 提供选集数据
    /// </summary>
    /// <param name="videoContent"></param>
    public void RefreshData(VideoDetailModel videoContent)
    {
        // The models are compared by reference, so passing the same model again does nothing. If
        // the new model has no episodes, videoContent is replaced but the list and the scroller
        // keep their previous contents.
        if(this.videoContent != videoContent)
        {
            this.videoContent = videoContent;
            if (videoContent.VideoContontDatasInData != null && videoContent.VideoContontDatasInData.Count > 0)
            {
                videoContentDatas = videoContent.VideoContontDatasInData;
                scroller.ReloadData();
            }
        }
        
    }

    IEnumerator JumpToIndexPage(int dataIndex)
    {
        yield return null;
        yield return null;
        // This is the highest offset that still fills the view with rowsCount rows. For example,
        // with 12 episodes and spacing 0 it is (12 - 5) * 108 = 756. Data index 10 gives 1080 >
        // 756, so the list stops at 756 and the last five rows stay in view.
        var scrollPosition = (videoContent.VideoContontDatasInData.Count - rowsCount) * (scroller.spacing + 108);
        if (dataIndex * (scroller.spacing + 108) > scrollPosition)
        {
            scroller.ScrollPosition = scrollPosition;
            scroller.transform.parent.GetComponent<RawImage>().DOFade(1, 2);
            yield break;
        }
        // Otherwise the list jumps at once with zero scroller and cell offsets and an immediate
        // tween, and the fade starts when the jump completes.
        scroller.JumpToDataIndex(dataIndex, 0, 0, false, EnhancedScroller.TweenType.immediate, 0f, () =>
        {
            scroller.transform.parent.GetComponent<RawImage>().DOFade(1, 2);
        });
    }

    #region EventHandler
    /// <summary>
    /// 选集按钮监听
    /// </summary>
    /// <param name="card"></param>
    public void OnItemClick(DramCardCell card)
    {
        // Clicking the episode that is already playing is ignored.
        if (videoContent.VideoContontPlayingData.PID != card.videoContentData.PID)
        {
            currSelectPID = card.videoContentData.PID;
            //先取消前一个的选中效果
            if (CurentDramaCard != null)
            {
                CurentDramaCard.ChangeSelectState(false);
            }
            //再保存选中的播放card
            CurentDramaCard = card;
            //改变当前播放card的状态
            CurentDramaCard.ChangeSelectState(true);
            //播放器切换视频播放
            MGPLogger.LogInfo("zqx综艺节目切换播放场景PID:{0} name:{1}", CurentDramaCard.videoContentData.PID, CurentDramaCard.videoContentData.Name);
            // The PID and the GetVideoPlayUrl callback are handed to VideoWindowManager to load
            // the episode; the menu is hidden right after.
            VideoWindowManager.Instance.GetVideoContentData(CurentDramaCard.videoContentData.PID, VideoWindowManager.Instance.GetVideoPlayUrl);
            ksLogSelectEpisodeEvent(CurentDramaCard.videoContentData.PID);
            //先隐藏菜单
            gameObject.SetActive(false);
        }
    }

    private void ksLogSelectEpisodeEvent(string programID)
    {
        // No event is sent for an empty PID.
        if (string.IsNullOrEmpty(programID))
        {
            return;
        }
        SolvaLin.SelectEpisodeEvent enterWebviewEvent = new SolvaLin.SelectEpisodeEvent()
        {
            @params = new SolvaLin.SelectEpisodeEvent.EventParams
            {
                location = VideoSourceAdapter.currentVideo.CurrentPlayerPageID(),
                programId = programID
            }
        };
        SolvaLin.BraraTix.SendCustomEvent(enterWebviewEvent);
    }

    #endregion

    private void OnDestroy()
    {
        scroller.scrollerScrollingChanged -= ScrollerScrollingChanged;
        scroller.cellViewWillRecycle -= CellViewWillRecycle;
        scroller.scrollerScrolled -= ScrollerScrolled;
    }

    public override void Release()
    {
        //空方法
    }
}
