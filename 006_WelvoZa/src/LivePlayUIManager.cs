/*
 * Coordinates the landscape and portrait live-play pages as one UI manager. Init subscribes both
 * pages to playback and resolution-change events once, guarded by IsInited, then picks the active
 * page from the screen orientation. Release removes those subscriptions, releases both pages and
 * resets CurrentType so the next ChangeScreenType applies. ChangeScreenType shows one page, hides
 * the other and loads the current video data into the page that becomes active. Most other members
 * pass the same call to both pages, so the hidden page stays in step for an orientation change.
 * Show and Hide act only on CurrentPage, and hint calls go to HintManager.
 */
using DG.Tweening;
using WelvoZa;
using UnityEngine;
using UnityEngine.Events;

public class LivePlayUIManager : AbstractUIManager
{
    public LivePlayPageHorizontal pageHorizontal;
    public LivePlayPageVertical pageVertical;


    /// <summary>
    /// Holds the last value passed to ShowMoreAspectBtn.
    /// </summary>
    public bool MoreAspectShow = false;

    /// <summary>
    /// base.Init runs on every call. The IsInited guard keeps the handlers from being added twice
    /// when Init is called again, while InitPlayPage still runs each time to match the current
    /// orientation.
    /// </summary>
    public override void Init()
    {
        base.Init();
        if (!IsInited)
        {
            IsInited = true;

            pageHorizontal.Init();
            pageVertical.Init();
            MediaPlayerManager.Instance.OnPlaybackStateDidChange +=
                pageHorizontal.controlMenu.OnPlayerStateChangeCallback;
            MediaPlayerManager.Instance.OnPlaybackStateDidChange +=
                pageVertical.controlMenu.OnPlayerStateChangeCallback;
            MediaPlayerManager.Instance.OnPlaybackDidFinish += pageHorizontal.OnVideoEnd;
            MediaPlayerManager.Instance.OnPlaybackDidFinish += pageVertical.OnVideoEnd;

            VideoWindowManager.Instance.OnChangeVideoResolutionSuccess += pageHorizontal.OnChangeVideoRateUrlSuccess;
            VideoWindowManager.Instance.OnChangeVideoResolutionFailed += pageHorizontal.OnChangeVideoRateFailed;

            VideoWindowManager.Instance.OnChangeVideoResolutionSuccess += pageVertical.OnChangeVideoRateUrlSuccess;
            VideoWindowManager.Instance.OnChangeVideoResolutionFailed += pageVertical.OnChangeVideoRateFailed;
        }

        InitPlayPage();
    }


    /// <summary>
    /// The null checks on the singletons let this run even when a manager instance is absent, for
    /// example when called from OnDestroy. Resetting CurrentType to None makes the next
    /// ChangeScreenType treat any type as a change.
    /// </summary>
    public override void Release()
    {
        base.Release();
        IsInited = false;

        if (MediaPlayerManager.Instance != null)
        {
            MediaPlayerManager.Instance.OnPlaybackStateDidChange -=
                pageHorizontal.controlMenu.OnPlayerStateChangeCallback;
            MediaPlayerManager.Instance.OnPlaybackStateDidChange -=
                pageVertical.controlMenu.OnPlayerStateChangeCallback;
            MediaPlayerManager.Instance.OnPlaybackDidFinish -= pageHorizontal.OnVideoEnd;
            MediaPlayerManager.Instance.OnPlaybackDidFinish -= pageVertical.OnVideoEnd;
        }

        if (VideoWindowManager.Instance != null)
        {
            VideoWindowManager.Instance.OnChangeVideoResolutionSuccess -= pageHorizontal.OnChangeVideoRateUrlSuccess;
            VideoWindowManager.Instance.OnChangeVideoResolutionFailed -= pageHorizontal.OnChangeVideoRateFailed;

            VideoWindowManager.Instance.OnChangeVideoResolutionSuccess -= pageVertical.OnChangeVideoRateUrlSuccess;
            VideoWindowManager.Instance.OnChangeVideoResolutionFailed -= pageVertical.OnChangeVideoRateFailed;
        }

        pageHorizontal?.Release();
        pageVertical?.Release();
        CurrentType = ScreenType.None;
    }

    void OnDestroy()
    {
        Release();
    }

    // 初始化播放页
    void InitPlayPage()
    {
        // LandscapeLeft and LandscapeRight select the horizontal page; any other orientation value
        // selects the vertical page.
        ScreenOrientation screenOrientation = Screen.orientation;
        if (screenOrientation == ScreenOrientation.LandscapeLeft
            || screenOrientation == ScreenOrientation.LandscapeRight)
        {
            ChangeScreenType(ScreenType.Horizontal);
        }
        else
        {
            ChangeScreenType(ScreenType.Vertical);
        }
    }

    /// <summary>
    /// Does nothing when the type is unchanged, so repeated calls don't refresh again. None and any
    /// value not listed fall through to the vertical page via default. After the switch, content
    /// and URL data are passed to the new page only if they exist, then its UI state is refreshed.
    /// </summary>
    public override void ChangeScreenType(ScreenType screenType)
    {
        if (CurrentType != screenType)
        {
            CurrentType = screenType;
            switch (screenType)
            {
                case ScreenType.Horizontal:
                    pageHorizontal.gameObject.SetActive(true);
                    pageVertical.gameObject.SetActive(false);
                    CurrentPage = pageHorizontal;
                    break;
                case ScreenType.Vertical:
                default:
                    pageHorizontal.gameObject.SetActive(false);
                    pageVertical.gameObject.SetActive(true);
                    CurrentPage = pageVertical;
                    break;
            }

            if (VideoWindowManager.Instance.VideoContent != null)
            {
                CurrentPage.RefreshVideoContentData(VideoWindowManager.Instance.VideoContent);
            }

            if (VideoWindowManager.Instance.VideoUrlInfo != null)
            {
                CurrentPage.RefreshVideoUrlInfoData(VideoWindowManager.Instance.VideoUrlInfo);
            }

            CurrentPage.RefreshUIState();
        }
    }

    public override void Show()
    {
        CurrentPage?.ShowMainMenu();
    }

    public override void Hide()
    {
        CurrentPage?.HideMainMenu();
    }

    /// <summary>
    /// Both pages are updated, so the page shown after a later orientation change has the same
    /// content.
    /// </summary>
    public override void RefreshVideoContent(WelvoZa.VideoDetailModel videoContent)
    {
        pageHorizontal.RefreshVideoContentData(videoContent);
        pageVertical.RefreshVideoContentData(videoContent);
    }

    public override void RefreshVideoUrlInfo(WelvoZa.VideoPlayUrlModel VideoUrlInfo)
    {
        //isunused
    }
    /// <summary>
    /// Acts only for replay (IsBackWatch), and CurrentPage must be set and be a LivePlayPage for
    /// the cast. When the watch-end menu has detail data and the video is not a trial, it shows and
    /// fills that menu and moves the window to the playEnd state.
    /// </summary>
    public override void PauseOnStop()
    {
        var currentPage = (LivePlayPage)CurrentPage;
        //回看相关
        //因为回看竖屏是独立页面，控制条消失后的逻辑要判断播放时间，做特殊处理
        if (currentPage.IsBackWatch)
        {
            LivePlayPage lpg = CurrentPage as LivePlayPage;
            if (lpg?.WatchEndMenu.detailModel != null)
            {
                if (!VideoWindowManager.Instance.isTrialVideo())
                {
                    lpg?.WatchEndMenu.Show();
                    lpg?.WatchEndMenu.SetData();
                    VideoWindowManager.Instance.ChangeVideoUIState(VideoUIStateEnum.playEnd);
                }
            }
                
        }
    }
    public override void ShowDirectionIcon(bool isShow)
    {
        pageHorizontal.ShowDirectionIcon(isShow);
        pageVertical.ShowDirectionIcon(isShow);
    }


    public override void HideCurrentHint()
    {
        HintManager.INSTANCE.HideCurrentHint();
    }

    public override void ShowPayHint(string hintstr, UnityAction payAction)
    {
        HintManager.INSTANCE.ShowPayHint(hintstr, payAction);
    }

    public override void ShowVipHint(UnityAction vipAction)
    {
        HintManager.INSTANCE.ShowVipHint(vipAction, 3f);
    }

    public override void ShowTryTimeVipHint(int tryTime, UnityAction vipAction)
    {
        HintManager.INSTANCE.ShowVipTryWatchHint(tryTime, vipAction);
    }

    public override void ShowTryTimePayHint(int tryTime, string priceStr, UnityAction payAction)
    {
        HintManager.INSTANCE.ShowTryWatchHint(tryTime, priceStr, payAction);
    }

    public override void ShowIdleImage()
    {
        pageHorizontal.IdleImage.gameObject.SetActive(true);
        pageVertical.IdleImage.gameObject.SetActive(true);
    }

    public override void HideIdleImage()
    {
        pageHorizontal.IdleImage.gameObject.SetActive(false);
        pageVertical.IdleImage.gameObject.SetActive(false);
    }

    public override void ShowPauseButton()
    {
        pageHorizontal.controlMenu.ShowPauseButton();
        pageVertical.controlMenu.ShowPauseButton();
    }

    public override void ShowLoading(bool isShow)
    {
        pageHorizontal.LoadingAnimatonState(isShow);
        pageVertical.LoadingAnimatonState(isShow);
    }

    /// <summary>
    /// Both pages' panels receive the same recommendation model.
    /// </summary>
    public void SetMoreAspects(WelvoZa.LivingRecommendModel livingRecommendDataModels)
    {
        pageHorizontal.MoreAspectsPanel.InitMoreAspects(livingRecommendDataModels);
        pageVertical.MoreAspectsPanel.InitMoreAspects(livingRecommendDataModels);
    }

    /// <summary>
    /// The control menus are cast to LiveControlMenu, so both pages must use that subclass for this
    /// to work.
    /// </summary>
    public void ShowMoreAspectBtn(bool isShow)
    {
        ((LiveControlMenu) pageHorizontal.controlMenu).MoreAspectBtn.gameObject.SetActive(isShow);
        ((LiveControlMenu) pageVertical.controlMenu).MoreAspectBtn.gameObject.SetActive(isShow);
        MoreAspectShow = isShow;
    }


    /// <summary>
    /// 清除直播间的时长
    /// </summary>
    public override void ClearVideoTime()
    {
        // Blanks both pages' time labels and resets the current player source's seek time to 0;
        // MediaPlayerManager.Instance and its currentPlayerSource must be non-null.
        pageHorizontal.controlMenu.PlayTime.text = "";
        pageHorizontal.controlMenu.TotalTime.text = "";
        pageVertical.controlMenu.PlayTime.text = "";
        pageVertical.controlMenu.TotalTime.text = "";

        MediaPlayerManager.Instance.currentPlayerSource.CurrenSeekTime = 0;
    }

    /// <summary>
    /// Shows or hides the lock masks on the control bar and title bar of both pages together.
    /// </summary>
    public override void LockControl(bool isLock)
    {
        pageHorizontal.controlMenu.LockMaskUI.SetActive(isLock);
        pageVertical.controlMenu.LockMaskUI.SetActive(isLock);
        pageHorizontal.videoPlayTitle.LockMaskUI.SetActive(isLock);
        pageVertical.videoPlayTitle.LockMaskUI.SetActive(isLock);
    }

    public override void BarrageOnClick()
    {
        pageHorizontal.BarrageOnClick();
        pageVertical.BarrageOnClick();
    }

    public override void BarrageOffClick()
    {
        pageHorizontal.BarrageOffClick();
        pageVertical.BarrageOffClick();
    }

    public override void BarrageSwitch(bool on)
    {
        pageHorizontal.BarrageSwitch(on);
        pageVertical.BarrageSwitch(on);
    }

    /// <summary>
    /// Both pages are refreshed, and the idle image is hidden once URL info is available.
    /// </summary>
    public override void RefreshUIState()
    {
        pageHorizontal.RefreshUIState();
        pageVertical.RefreshUIState();
        if (VideoWindowManager.Instance.VideoUrlInfo != null)
        {
            HideIdleImage();
        }
    }

    /// <summary>
    /// Sets the live state on the title bars of both pages.
    /// </summary>
    public void RefreshLiveIcon(bool isLive)
    {
        pageHorizontal.videoPlayTitle.SetLiveState(isLive);
        pageVertical.videoPlayTitle.SetLiveState(isLive);
    }
}
