/*
 * Defines the player UI states that two hosts share. Each state implements IState explicitly for
 * both TheatreWindow and VideoWindowManager, keeps a separate owner reference per host, and routes
 * the interface calls to per-host virtual hooks that subclasses override. In the theatre the hooks
 * switch the UIContainer object on or off. In the phone window they call Show or Hide on
 * CurrentUIManager, and the show and hide states check input on each breathe to move between each
 * other through ChangeVideoUIState.
 */
using UnityEngine;

/// <summary>
/// 播放界面状态。每个状态同时服务影院(TheatreWindow)与手机播放窗口(VideoWindowManager)，
/// 由 VideoUIStateMachine 按所属对象的类型使用对应的一套。
/// 影院: 界面即 UIContainer；手机播放窗口: 界面由 CurrentUIManager 的 Show/Hide 控制。
/// </summary>
public abstract class VideoUIStateBase : IState<TheatreWindow>, IState<VideoWindowManager>
{
    /// <summary>
    /// Two explicit implementations keep the owner references apart, so one state object can be
    /// used by both machines.
    /// </summary>
    TheatreWindow IState<TheatreWindow>.StateReference { get; set; }
    VideoWindowManager IState<VideoWindowManager>.StateReference { get; set; }

    protected TheatreWindow Theatre
    {
        get { return ((IState<TheatreWindow>)this).StateReference; }
    }

    protected VideoWindowManager VideoWindow
    {
        get { return ((IState<VideoWindowManager>)this).StateReference; }
    }

    void IState<TheatreWindow>.OnStateEnter() { OnTheatreEnter(Theatre); }
    void IState<TheatreWindow>.OnStateExit() { OnTheatreExit(Theatre); }
    /// <summary>
    /// The theatre has no per-frame work; only the phone window's breathe reaches a hook.
    /// </summary>
    void IState<TheatreWindow>.OnStateBreathe() { }

    void IState<VideoWindowManager>.OnStateEnter() { OnVideoWindowEnter(VideoWindow); }
    void IState<VideoWindowManager>.OnStateExit() { OnVideoWindowExit(VideoWindow); }
    void IState<VideoWindowManager>.OnStateBreathe() { OnVideoWindowBreathe(VideoWindow); }

    protected virtual void OnTheatreEnter(TheatreWindow theatre) { }
    protected virtual void OnTheatreExit(TheatreWindow theatre) { }

    protected virtual void OnVideoWindowEnter(VideoWindowManager videoWindow) { }
    protected virtual void OnVideoWindowExit(VideoWindowManager videoWindow) { }
    protected virtual void OnVideoWindowBreathe(VideoWindowManager videoWindow) { }

    /// <summary>
    /// With no theatre, or a theatre without a container, this does nothing.
    /// </summary>
    protected static void SetTheatreUI(TheatreWindow theatre, bool show)
    {
        if (theatre != null && theatre.UIContainer != null)
        {
            theatre.UIContainer.SetActive(show);
        }
    }
}

/// <summary>
/// 显示控制界面；手机播放窗口在无操作 AUTO_HIDE_TIME 秒后自动隐藏
/// </summary>
public class ShowVideoUIState : VideoUIStateBase
{
    public const float AUTO_HIDE_TIME = 5f;

    /// <summary>
    /// Time.time at entry or at the latest key press; the hide countdown runs from this value.
    /// </summary>
    private float enterTime;

    protected override void OnTheatreEnter(TheatreWindow theatre)
    {
        SetTheatreUI(theatre, true);
    }

    protected override void OnVideoWindowEnter(VideoWindowManager videoWindow)
    {
        enterTime = Time.time;
        if (videoWindow.CurrentUIManager != null)
        {
            videoWindow.CurrentUIManager.Show();
        }
    }

    protected override void OnVideoWindowBreathe(VideoWindowManager videoWindow)
    {
        // Any held key restarts the countdown, so the controls stay visible while the user is
        // using them.
        if (Input.anyKey)
        {
            enterTime = Time.time;
            return;
        }

        // Example: if the state was entered at 10.0 s and no key is held, the controls hide on the
        // first breathe after 15.0 s.
        if (Time.time - enterTime > AUTO_HIDE_TIME)
        {
            if (videoWindow.CurrentUIManager != null)
            {
                videoWindow.CurrentUIManager.Hide();
            }
            videoWindow.ChangeVideoUIState(VideoUIStateEnum.hide);
        }
    }
}

/// <summary>
/// 隐藏控制界面；手机播放窗口单击空白处时显示
/// </summary>
public class HideVideoUIState : VideoUIStateBase
{
    protected override void OnTheatreEnter(TheatreWindow theatre)
    {
        SetTheatreUI(theatre, false);
    }

    protected override void OnVideoWindowEnter(VideoWindowManager videoWindow)
    {
        if (videoWindow.CurrentUIManager != null)
        {
            videoWindow.CurrentUIManager.Hide();
        }
    }

    protected override void OnVideoWindowBreathe(VideoWindowManager videoWindow)
    {
        // A click on empty space changes to the show state, whose enter resets the auto-hide
        // countdown.
        if (InputAdaptor.ClickEmpty)
        {
            videoWindow.ChangeVideoUIState(VideoUIStateEnum.show);
        }
    }
}

/// <summary>
/// 锁定: 界面保持进入时的样子，既不自动隐藏也不响应显示/隐藏
/// </summary>
public class LockVideoUIState : VideoUIStateBase
{
    protected override void OnTheatreEnter(TheatreWindow theatre)
    {
        // Only the theatre hides its container; the phone window hooks stay empty, so the phone UI
        // keeps whatever it showed on entry.
        SetTheatreUI(theatre, false);
    }
}

/// <summary>
/// 需要会员: 隐藏控制界面，显示开通会员的提示
/// </summary>
public class NeedVipUIState : VideoUIStateBase
{
    protected override void OnTheatreEnter(TheatreWindow theatre)
    {
        SetTheatreUI(theatre, false);
        // The VIP notice is turned on here and off again in OnTheatreExit, so any exit from this
        // state clears it.
        if (theatre != null && theatre.vipNotification != null)
        {
            theatre.vipNotification.gameObject.SetActive(true);
        }
    }

    protected override void OnTheatreExit(TheatreWindow theatre)
    {
        if (theatre != null && theatre.vipNotification != null)
        {
            theatre.vipNotification.gameObject.SetActive(false);
        }
    }

    protected override void OnVideoWindowEnter(VideoWindowManager videoWindow)
    {
        if (videoWindow.CurrentUIManager != null)
        {
            videoWindow.CurrentUIManager.Hide();
            // The hint's button calls the window's OnVipButtonClick; OnVideoWindowExit removes the
            // hint again.
            videoWindow.CurrentUIManager.ShowVipHint(videoWindow.OnVipButtonClick);
        }
    }

    protected override void OnVideoWindowExit(VideoWindowManager videoWindow)
    {
        if (videoWindow.CurrentUIManager != null)
        {
            videoWindow.CurrentUIManager.HideCurrentHint();
        }
    }
}

/// <summary>
/// 播放结束: 由播完菜单接管（它已隐藏控制菜单，留下标题与返回）
/// </summary>
public class PlayEndVideoUIState : VideoUIStateBase
{
}
