/*
 * Drives the menus of the splash video page through three states: show, hide and lock. Each state
 * reaches its SplashMovieLogicManager through StateReference and calls either the cardboard page
 * or the cell view, depending on whether the cardboard canvas is active. The show state restarts a
 * five-second idle clock while any key is held, and once the clock runs out it asks the manager to
 * switch to hide. The hide state hides the menus on entry, and the lock state leaves them as they
 * are.
 */
using UnityEngine;

/// <summary>
/// 先导页播放界面状态机。
/// </summary>
public class SplashVideoUIStateMachine : StateMachineBase<SplashMovieLogicManager, VideoUIStateEnum>
{
    /// <summary>
    /// 构造函数。
    /// </summary>
    public SplashVideoUIStateMachine()
    {

    }
}

/// <summary>
/// 先导页播放界面状态: the menus shown are those of the active canvas, the cardboard page in VR
/// and the video item otherwise.
/// </summary>
public abstract class SplashVideoUIStateBase : IState<SplashMovieLogicManager>
{
    public SplashMovieLogicManager StateReference { get; set; }

    public virtual void OnStateEnter() { }

    public virtual void OnStateExit() { }

    public virtual void OnStateBreathe() { }

    protected bool IsVr
    {
        get
        {
            // VR counts only when the cardboard canvas exists and its own active flag is set;
            // activeSelf ignores whether its parents are active.
            return StateReference != null && StateReference.CardboardCanvas != null
                && StateReference.CardboardCanvas.gameObject.activeSelf;
        }
    }

    protected void ShowMenus(bool show)
    {
        if (StateReference == null)
        {
            return;
        }
        if (IsVr)
        {
            if (StateReference.CardboardPage == null)
            {
                return;
            }
            if (show)
            {
                StateReference.CardboardPage.ShowMainMenu();
            }
            else
            {
                StateReference.CardboardPage.HideMainMenu();
            }
        }
        else if (StateReference.cellview != null)
        {
            if (show)
            {
                StateReference.cellview.ShowMenu();
            }
            else
            {
                StateReference.cellview.HideMenu();
            }
        }
    }
}

/// <summary>
/// 显示菜单；无操作 AUTO_HIDE_TIME 秒后自动隐藏
/// </summary>
public class SplashVideoShowUIState : SplashVideoUIStateBase
{
    public const float AUTO_HIDE_TIME = 5f;

    private float enterTime;

    public override void OnStateEnter()
    {
        enterTime = Time.time;
        ShowMenus(true);
    }

    public override void OnStateBreathe()
    {
        if (Input.anyKey)
        {
            enterTime = Time.time;
            return;
        }

        // Example: a state entered at 10 s with no key held reaches a gap of 5.1 s at 15.1 s,
        // passes AUTO_HIDE_TIME and moves to hide.
        if (Time.time - enterTime > AUTO_HIDE_TIME)
        {
            StateReference.ChangeVideoUIState(VideoUIStateEnum.hide);
        }
    }
}

/// <summary>
/// 隐藏菜单
/// </summary>
public class SplashVideoHideUIState : SplashVideoUIStateBase
{
    public override void OnStateEnter()
    {
        ShowMenus(false);
    }
}

/// <summary>
/// 锁定: 界面保持进入时的样子，不自动隐藏 (share menu open, VR view locked)
/// </summary>
public class SplashVideoLockUIState : SplashVideoUIStateBase
{
}
