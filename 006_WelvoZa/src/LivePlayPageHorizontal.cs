/*
 * Landscape variant of the live-play page: on top of the shared LivePlayPage behaviour it owns a
 * title bar, a settings menu and a share menu, and initialises and releases them together with the
 * base page. Title-bar and settings-menu buttons are wired in InitButton and unwired in
 * ReleaseButton with the same handler methods, so each removal matches its addition. Clicks lead
 * to ShowMenu calls, back navigation, the help center or the favourites flow. The settings menu is
 * refreshed each time it is shown and whenever the UI state is refreshed.
 */
using DG.Tweening;
using LorroLin;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 直播横屏页面
/// </summary>
public class LivePlayPageHorizontal : LivePlayPage
{
    public LivePlayTitleHorizontal videoPlayTitle;

    public VideoSetMenuHorizontal setMenu;

    public ShareMenuHorizontal shareMenu;

    /// <summary>
    /// Base Init runs first, then each child panel's own Init.
    /// </summary>
    public override void Init()
    {
        base.Init();
        videoPlayTitle.Init();
        setMenu.Init();
        shareMenu.Init();
    }


    public override void Release()
    {
        base.Release();
        videoPlayTitle.Release();
        setMenu.Release();
        shareMenu.Release();
    }

    public override void ShowMainMenu()
    {
        base.ShowMainMenu();
        videoPlayTitle.gameObject.SetActive(true);
    }

    public override void HideMainMenu()
    {
        base.HideMainMenu();
        videoPlayTitle.gameObject.SetActive(false);
    }

    /// <summary>
    /// Each AddListener here has a matching RemoveListener in ReleaseButton that uses the same
    /// method group; a listener added here but not removed there would stay attached after release.
    /// </summary>
    protected override void InitButton()
    {
        base.InitButton();
        videoPlayTitle.Back_Button.onClick.AddListener(OnBackButtonClick);
        videoPlayTitle.Set_Button.onClick.AddListener(OnSetButtonClick);
        videoPlayTitle.Share_Button.onClick.AddListener(OnShareButtonClick);

        videoPlayTitle.Cardboard_Button.onClick.AddListener(OnCardBoardButtonClick);

        setMenu.Instrution_Button.onClick.AddListener(OnInstrutionButtonClick);
        setMenu.Collect.button.onClick.AddListener(OnCollectButtonClick);
        
        setMenu.FeedBack_Button.onClick.AddListener(OnFeedBackButtonClick);
    }


    protected override void ReleaseButton()
    {
        base.ReleaseButton();
        videoPlayTitle.Back_Button.onClick.RemoveListener(OnBackButtonClick);
        videoPlayTitle.Set_Button.onClick.RemoveListener(OnSetButtonClick);
        videoPlayTitle.Share_Button.onClick.RemoveListener(OnShareButtonClick);

        videoPlayTitle.Cardboard_Button.onClick.RemoveListener(OnCardBoardButtonClick);

        setMenu.Instrution_Button.onClick.RemoveListener(OnInstrutionButtonClick);
        setMenu.Collect.button.onClick.RemoveListener(OnCollectButtonClick);
        setMenu.FeedBack_Button.onClick.RemoveListener(OnFeedBackButtonClick);
    }


    /// <summary>
    /// Logs and sends the more-settings analytics event before opening, then refreshes the menu so
    /// its contents, such as the collect state, match the current settings.
    /// </summary>
    public void ShowVideoSetMenu()
    {
        MGPLogger.LogInfo($"------more------ LivePlayPageHorizontal - show");
        //统计事件：更多
        ksLogMoreSettingEvent();
        ShowMenu(setMenu);
        setMenu.Refresh();
    }


    public void ShowShareMenu()
    {
        ShowMenu(shareMenu);
    }

    /// <summary>
    /// Updates the base data first, then shows the playing item's name in the title bar;
    /// videoContent and its VideoContontPlayingData must be non-null.
    /// </summary>
    public override void RefreshVideoContentData(WelvoZa.VideoDetailModel videoContent)
    {
        base.RefreshVideoContentData(videoContent);
        videoPlayTitle.RefreshInfo(videoContent.VideoContontPlayingData.Name);
    }


    public override void RefreshUIState()
    {
        base.RefreshUIState();
        setMenu.Refresh();
    }

    public void OnBackButtonClick()
    {
        VideoWindowManager.Instance.Back();
    }

    public void OnSetButtonClick()
    {
        ShowVideoSetMenu();
    }

    public void OnShareButtonClick()
    {
        ShowShareMenu();
    }

    public void OnInstrutionButtonClick()
    {
        ShowVideoInfoMenu();
    }

    /// <summary>
    /// A logged-out user is sent to login and nothing else changes. On the first press the button
    /// is marked selected and relabelled, the shared IsCollected flag is set and the favourite is
    /// added. Later presses only show the toast, so the favourite is added once per selection.
    /// </summary>
    public void OnCollectButtonClick()
    {
        if (!AccountManager.Instance.IsLogin)
        {
            PushToLogin();
            return;
        }

        if (!setMenu.Collect.IsSelected)
        {
            setMenu.Collect.ChangeSelectState(true);
            setMenu.Collect.Name.text = ("已收藏");
            VideoWindowManager.Instance.SettingController.IsCollected = true;
            VideoWindowManager.Instance.AddUserFavorites(6); //第二个参数-- 6： 直播
            Toast.Instance.ShowToast("收藏成功", 2f);
        }
        else
        {
            Toast.Instance.ShowToast("收藏成功", 2f);
        }
    }
    public void OnFeedBackButtonClick()
    {
        MGVRRouter.PushToHelpCenter();
    }

    /// <summary>
    /// Reports the current player page ID as location and the current video's contId as programId;
    /// VideoSourceAdapter.currentVideo must be set.
    /// </summary>
    private void ksLogMoreSettingEvent()
{
    SolvaLin.BraraTix.SendCustomEvent(new SolvaLin.MoreSettingEvent()
    {
        @params = new SolvaLin.MoreSettingEvent.EventParams()
        {
            location = VideoSourceAdapter.currentVideo.CurrentPlayerPageID(),
            programId = VideoSourceAdapter.currentVideo.contId
        }
    });
}

}
