/*
 * Landscape play page that adds a title bar, settings, sharing and two episode pickers on top of
 * NormalVideoPlayPage. Init, Release, InitButton and ReleaseButton extend the base versions for
 * these child menus, so each listener added is removed again. RefreshVideoContentData stores the
 * detail model, resets IsFirstEnter and feeds the picker that matches the program type.
 * ShowDramaSeriesMenu later opens that same picker when the select button is clicked. The alias
 * VideoPlayTitleHorizontal maps to LivePlayTitleHorizontal.
 */
using VideoPlayTitleHorizontal = LivePlayTitleHorizontal;
using IxvoRa.Class;
using LorroLin;
using UnityEngine;
using WelvoZa;
using SolvaLin;
using IxvoRa.Method;
/// <summary>
/// 横版视频播放界面
/// </summary>
public class VideoPlayPageHorizontal : NormalVideoPlayPage
{
    /// <summary>
    /// 跳到下个视频而不退出播放页面的变量，显示某些UI做区分
    /// </summary> 
    private bool isFirstEnter = true;
    /// <summary>
    /// DramaSeriesVarietyShowMenu.Show reads and clears this flag and positions its list only while
    /// it is true; RefreshVideoContentData sets it back to true.
    /// </summary>
    public bool IsFirstEnter
    {
        get { return isFirstEnter; }
        set { isFirstEnter = value; }
    }
    public DramaSeriesMenu SeriesMenu;
    public VideoPlayTitleHorizontal videoPlayTitle;
    public VideoSetMenuHorizontal setMenu;
    public ShareMenuHorizontal shareMenu;
    public DramaSeriesVarietyShowMenu SeriesVarietyShowMenu;
    private WelvoZa.VideoDetailModel videoDetailModel;

    public void ShowDramaSeriesMenu()
    {
        // Relies on videoDetailModel from RefreshVideoContentData; program types other than TV and
        // Variety_show open nothing.
        switch (videoDetailModel.VideoProgramType)
        {
            case VideoProgramType.TV:
                ShowMenu(SeriesMenu);
                break;
            case VideoProgramType.Variety_show:
                ShowMenu(SeriesVarietyShowMenu);
                break;
        }
    }

    public override void Init()
    {
        base.Init();
        SeriesMenu.Init();
        videoPlayTitle.Init();
        setMenu.Init();
        shareMenu.Init();
        SeriesVarietyShowMenu.Init();
    }

    public override void Release()
    {
        base.Release();
        SeriesMenu.Release();
        videoPlayTitle.Release();
        setMenu.Release();
        shareMenu.Release();
        SeriesVarietyShowMenu.Release();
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

    protected override void InitButton()
    {
        base.InitButton();
        // Every listener added here has a matching RemoveListener in ReleaseButton; adding one
        // without the other would duplicate handlers when the buttons are set up again.
        controlMenu.Select_Button.onClick.AddListener(ShowDramaSeriesMenu);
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
        controlMenu.Select_Button.onClick.RemoveListener(ShowDramaSeriesMenu);
        videoPlayTitle.Back_Button.onClick.RemoveListener(OnBackButtonClick);
        videoPlayTitle.Set_Button.onClick.RemoveListener(OnSetButtonClick);
        videoPlayTitle.Share_Button.onClick.RemoveListener(OnShareButtonClick);
        videoPlayTitle.Cardboard_Button.onClick.RemoveListener(OnCardBoardButtonClick);

        setMenu.Instrution_Button.onClick.RemoveListener(OnInstrutionButtonClick);
        setMenu.Collect.button.onClick.RemoveListener(OnCollectButtonClick);
        setMenu.FeedBack_Button.onClick.RemoveListener(OnFeedBackButtonClick);
    }
    public void ShowVideoSetMenu()
    {
        MGPLogger.LogInfo("------more------ VideoPlayPageHorizontal - show");
        // The analytics event is sent before the menu opens, and Refresh runs after ShowMenu.
        ksLogMoreSettingEvent();
        ShowMenu(setMenu);
        setMenu.Refresh();
    }

    public void ShowShareMenu()
    {
        ShowMenu(shareMenu);
    }

    public override void RefreshVideoContentData(VideoDetailModel videoContent)
    {
        base.RefreshVideoContentData(videoContent);
        // A new video resets the first-entry flag, so the variety picker scrolls to the playing
        // episode on its next Show.
        isFirstEnter = true;
        videoDetailModel = videoContent;
        switch (videoContent.VideoProgramType)
        {
            case VideoProgramType.TV:
                SeriesMenu.RefreshData(videoContent);
                break;
            case VideoProgramType.Variety_show:
                //综艺节目
                SeriesVarietyShowMenu.RefreshData(videoContent);
                break;
            default:
                break;
        }
        videoPlayTitle.RefreshInfo(videoContent.VideoContontPlayingData.Name);
    }

    public override void RefreshUIState()
    {
        base.RefreshUIState();
        // The settings menu is refreshed after the base resync.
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

    public void OnCollectButtonClick()
    {
        // Favourites require login; otherwise the user is sent to the login page.
        if (!SingletonSuperMono<AccountManager>.Instance.IsLogin)
        {
            PushToLogin();
            return;
        }
        // Only an unselected favourite button changes state. It is marked selected and relabelled,
        // the setting flag is set, and the favourite is added with argument 1 before the toast.
        if (!setMenu.Collect.IsSelected)
        {
            setMenu.Collect.ChangeSelectState(true);
            setMenu.Collect.Name.text = "已收藏";
            VideoWindowManager.Instance.SettingController.IsCollected = true;
            VideoWindowManager.Instance.AddUserFavorites(1);
            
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

    private void ksLogMoreSettingEvent()
    {
        // Analytics event carrying the current page ID and content ID.
        MoreSettingEvent moreSettingEven = new MoreSettingEvent()
        {
            @params = new MoreSettingEvent.EventParams
            {
                location = VideoSourceAdapter.currentVideo.CurrentPlayerPageID(),
                programId = VideoSourceAdapter.currentVideo.contId
            }
        };
        BraraTix.SendCustomEvent(moreSettingEven);
    }
}
