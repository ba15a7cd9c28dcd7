/*
 * Drives the video play UI by keeping a horizontal and a vertical page and showing the one that
 * matches the screen orientation. Init subscribes both pages once to player and resolution events
 * and then picks a page. Release unsubscribes and resets state so a later Init works again. Most
 * commands go to both pages, so the hidden one is already current when the device rotates. Show,
 * Hide and PauseOnStop act only on CurrentPage, and hint requests go to HintManager.
 */
using WelvoZa;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// UI管理类
/// </summary>
public class NormalPlayUIManager : AbstractUIManager
{

    /// <summary>
    /// Most methods below use both pages directly.
    /// </summary>
    public VideoPlayPageHorizontal pageHorizontal;
    public VideoPlayPageVertical pageVertical;

    public override void Init()
    {
        base.Init();
        // IsInited makes the event subscriptions happen once, because repeated += would call each
        // handler several times. The page choice below still runs on every Init.
        if (!IsInited)
        {
            IsInited = true;
            pageHorizontal?.Init();
            pageVertical?.Init();
            MediaPlayerManager.Instance.OnPlaybackStateDidChange += pageHorizontal.controlMenu.OnPlayerStateChangeCallback;
            MediaPlayerManager.Instance.OnPlaybackStateDidChange += pageVertical.controlMenu.OnPlayerStateChangeCallback;
            MediaPlayerManager.Instance.OnPlaybackDidFinish += pageHorizontal.OnVideoEnd;
            MediaPlayerManager.Instance.OnPlaybackDidFinish += pageVertical.OnVideoEnd;
            VideoWindowManager.Instance.OnChangeVideoResolutionSuccess += pageHorizontal.OnChangeVideoRateUrlSuccess;
            VideoWindowManager.Instance.OnChangeVideoResolutionFailed += pageHorizontal.OnChangeVideoRateFailed;
            VideoWindowManager.Instance.OnChangeVideoResolutionSuccess += pageVertical.OnChangeVideoRateUrlSuccess;
            VideoWindowManager.Instance.OnChangeVideoResolutionFailed += pageVertical.OnChangeVideoRateFailed;
        }

        InitPlayPage();
    }

    public override void Release()
    {
        // Each singleton is checked before unsubscribing, so Release skips any manager that no
        // longer exists.
        base.Release();
        pageHorizontal?.Release();
        pageVertical?.Release();
        IsInited = false;
        if (MediaPlayerManager.Instance != null)
        {
            MediaPlayerManager.Instance.OnPlaybackStateDidChange -= pageHorizontal.controlMenu.OnPlayerStateChangeCallback;
            MediaPlayerManager.Instance.OnPlaybackStateDidChange -= pageVertical.controlMenu.OnPlayerStateChangeCallback;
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

        // Resetting to None makes the next ChangeScreenType call apply a page even when the
        // orientation has not changed.
        CurrentType = ScreenType.None;
    }

    /// <summary>
    /// The destroy path also unsubscribes, so the singletons keep no handlers that point at
    /// destroyed pages.
    /// </summary>
    void OnDestroy()
    {
        Release();
    }

    private void InitPlayPage()
    {
        // Only the two landscape orientations pick the horizontal page; every other orientation
        // value picks the vertical one.
        if (Screen.orientation == ScreenOrientation.LandscapeLeft || Screen.orientation == ScreenOrientation.LandscapeRight)
        {
            ChangeScreenType(ScreenType.Horizontal);
        }
        else
        {
            ChangeScreenType(ScreenType.Vertical);
        }
    }

    public override void ChangeScreenType(ScreenType screenType)
    {
        // Does nothing when the type is unchanged, so repeated orientation checks do not refresh
        // the page.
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
                    pageHorizontal.gameObject.SetActive(false);
                    pageVertical.gameObject.SetActive(true);
                    CurrentPage = pageVertical;
                    break;
                default:
                    break;

            }
            // The newly shown page was not updated while hidden. Cached content and URL info from
            // VideoWindowManager are pushed into it before its UI state is refreshed.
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
    /// Empty in this manager; the pages get content and URL info from VideoWindowManager in
    /// ChangeScreenType.
    /// </summary>
    public override void RefreshVideoContent(VideoDetailModel videoContent)
    {
    }

    public override void RefreshVideoUrlInfo(VideoPlayUrlModel VideoUrlInfo)
    {
    }

    /// <summary>
    /// Shows the watch-end menu only when the current page is a NormalVideoPlayPage whose
    /// WatchEndMenu already has detail data and the video is not a trial. For other page types the
    /// as-cast yields null, which skips everything.
    /// </summary>
    public override void PauseOnStop()
    {
        var normalPage = CurrentPage as NormalVideoPlayPage;
        if (normalPage?.WatchEndMenu.detailModel != null)
        {
            if (!VideoWindowManager.Instance.isTrialVideo())
            {
                normalPage?.WatchEndMenu.Show();
                normalPage?.WatchEndMenu.SetData();
                VideoWindowManager.Instance.ChangeVideoUIState(VideoUIStateEnum.playEnd);
            }

        }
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
        HintManager.INSTANCE.ShowVipHint(vipAction);
    }

    /// <summary>
    /// Maps to HintManager's try-watch hint and passes the trial time and price through unchanged.
    /// </summary>
    public override void ShowTryTimePayHint(int tryTime, string priceStr, UnityAction payAction)
    {
        HintManager.INSTANCE.ShowTryWatchHint(tryTime, priceStr, payAction);
    }
    public override void ShowTryTimeVipHint(int tryTime, UnityAction vipAction)
    {
        HintManager.INSTANCE.ShowVipTryWatchHint(tryTime, vipAction);
    }

    public override void ShowDirectionIcon(bool isShow)
    {
        pageHorizontal.ShowDirectionIcon(isShow);
        pageVertical.ShowDirectionIcon(isShow);
    }

    public override void ShowIdleImage()
    {
        pageHorizontal.IdleImage.gameObject.SetActive(true);
        pageVertical.IdleImage.gameObject.SetActive(true);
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
    /// Toggles the lock overlays on both the control menu and the title of each page, so input is
    /// masked in either orientation.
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

    public override void RefreshUIState()
    {
        pageHorizontal.RefreshUIState();
        pageVertical.RefreshUIState();

        // Once a play URL exists, the idle placeholder image is hidden on both pages.
        if (VideoWindowManager.Instance.VideoUrlInfo != null)
        {
            HideIdleImage();
        }
    }

    public override void BarrageSwitch(bool on)
    {
        pageHorizontal.BarrageSwitch(on);
        pageVertical.BarrageSwitch(on);
    }

    /// <summary>
    /// Blanks the time labels and resets the progress sliders to 0 on both pages.
    /// </summary>
    public override void ClearVideoTime()
    {

        pageHorizontal.controlMenu.PlayTime.text = "";
        pageHorizontal.controlMenu.TotalTime.text = "";
        pageVertical.controlMenu.PlayTime.text = "";
        pageVertical.controlMenu.TotalTime.text = "";
        pageHorizontal.controlMenu.slider.value = 0;
        pageVertical.controlMenu.slider.value = 0;

    }

    public override void HideIdleImage()
    {
        pageHorizontal.IdleImage.gameObject.SetActive(false);
        pageVertical.IdleImage.gameObject.SetActive(false);
    }
}
