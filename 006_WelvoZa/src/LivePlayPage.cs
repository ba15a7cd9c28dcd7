using UnityEngine.Events;

/// <summary>
/// 直播播放界面 (直播与直播回看)。Shares the normal page's control bar, trial and watch-end
/// handling, and adds the more-aspects panel opened from the live control bar.
/// </summary>
public abstract class LivePlayPage : NormalVideoPlayPage
{
    /// <summary>
    /// 更多视角面板
    /// </summary>
    public MoreAspectsPanel MoreAspectsPanel;

    /// <summary>
    /// 当前播放的是直播回看
    /// </summary>
    public bool IsBackWatch
    {
        get
        {
            return VideoSourceAdapter.currentVideo != null &&
                   VideoSourceAdapter.currentVideo.sourceEnum == PlaySourceEnum.LiveBackWatch;
        }
    }

    protected override void InitButton()
    {
        base.InitButton();
        LiveControlMenu liveControlMenu = controlMenu as LiveControlMenu;
        if (liveControlMenu != null && liveControlMenu.MoreAspectBtn != null)
        {
            liveControlMenu.MoreAspectBtn.onClick.AddListener(new UnityAction(OnMoreAspectButtonClick));
        }
    }

    protected override void ReleaseButton()
    {
        base.ReleaseButton();
        LiveControlMenu liveControlMenu = controlMenu as LiveControlMenu;
        if (liveControlMenu != null && liveControlMenu.MoreAspectBtn != null)
        {
            liveControlMenu.MoreAspectBtn.onClick.RemoveListener(new UnityAction(OnMoreAspectButtonClick));
        }
    }

    public void OnMoreAspectButtonClick()
    {
        ShowMenu(MoreAspectsPanel);
    }
}
