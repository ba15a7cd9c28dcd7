/*
 * Drives the vertical-layout video play page on top of NormalVideoPlayPage: Start shifts the
 * inherited and added panels into place, and the overrides extend the base page's init, release,
 * menu display and refresh steps to cover its title bar, settings menu and share menu. Buttons on
 * the title bar and share menu are wired in InitButton and unwired in ReleaseButton. Each handler
 * opens a sub-menu through ShowMenu, navigates back, or marks the video as a favourite. Opening a
 * sub-menu also hides the hint group. Showing or hiding the main menu switches hint positioning
 * with the same flag as the title's visibility.
 */
using LANMETO.Engine;
using WelvoZa;
using IxvoRa;
using IxvoRa.Class;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class VideoPlayPageVertical : NormalVideoPlayPage
{
    public VideoPlayTitleVertical videoPlayTitle;
    public VideoSetMenuVertical setMenu;
    public ShareMenuVertical shareMenu;
    bool UiInited;

    /// <summary>
    /// Offsets are added to the current anchored positions, so each run moves the panels again: a
    /// menu at y = 100 ends at y = 32, and would reach -36 after a second run. The title bar moves
    /// up 48 only when not in full screen, while the other five panels move down 68 in every case.
    /// </summary>
    private void Start()
    {
        Helper.IsFullScreen();
        var controlMenu_RectTransForm = this.controlMenu.transform as RectTransform;
        var pos = controlMenu_RectTransForm.anchoredPosition;
        controlMenu_RectTransForm.anchoredPosition = new Vector2(pos.x, pos.y - 68);

        if (!Helper.IsFullScreen())
        {
            var videoPlayTitle_RectTransForm = this.videoPlayTitle.transform as RectTransform;
            pos = videoPlayTitle_RectTransForm.anchoredPosition;
            videoPlayTitle_RectTransForm.anchoredPosition = new Vector2(pos.x, pos.y + 48);
        }

        var shareMenu_RectTransForm = this.shareMenu.transform as RectTransform;
        pos = shareMenu_RectTransForm.anchoredPosition;
        shareMenu_RectTransForm.anchoredPosition = new Vector2(pos.x, pos.y - 68);

        var setMenu_RectTransForm = this.setMenu.transform as RectTransform;
        pos = setMenu_RectTransForm.anchoredPosition;
        setMenu_RectTransForm.anchoredPosition = new Vector2(pos.x, pos.y - 68);

        var resolutionMenu_RectTransForm = this.resolutionMenu.transform as RectTransform;
        pos = resolutionMenu_RectTransForm.anchoredPosition;
        resolutionMenu_RectTransForm.anchoredPosition = new Vector2(pos.x, pos.y - 68);

        var videoInfoMenu_RectTransForm = this.videoInfoMenu.transform as RectTransform;
        pos = videoInfoMenu_RectTransForm.anchoredPosition;
        videoInfoMenu_RectTransForm.anchoredPosition = new Vector2(pos.x, pos.y - 68);
    }
    

    /// <summary>
    /// Base initialisation runs first, then the three vertical-only panels; Release keeps the same
    /// order for teardown.
    /// </summary>
    public override void Init()
    {
        base.Init();
        this.videoPlayTitle.Init();
        this.setMenu.Init();
        this.shareMenu.Init();
    }
    public override void Release()
    {
        base.Release();
        this.videoPlayTitle.Release();
        this.setMenu.Release();
        this.shareMenu.Release();
    }

    void SetUi(bool IsAndroid)
    {
        if (UiInited)
        {
            return;
        }
        if (!UiInited)

        {
            UiInited = true;

        }


    }

    public override void ShowMainMenu()
    {
        base.ShowMainMenu();
        this.videoPlayTitle.gameObject.SetActive(true);
        HintManager.INSTANCE.SetHintPositionControl(true);
    }

       public override void HideMainMenu()
    {
        base.HideMainMenu();
        this.videoPlayTitle.gameObject.SetActive(false);
        HintManager.INSTANCE.SetHintPositionControl(false);
    }

    /// <summary>
    /// The title text comes from the playing item's Name, so videoContent and its
    /// VideoContontPlayingData must be non-null here.
    /// </summary>
    public override void RefreshVideoContentData(VideoDetailModel videoContent)
    {
        base.RefreshVideoContentData(videoContent);
        videoPlayTitle.RefreshInfo(videoContent.VideoContontPlayingData.Name);
    }

    public override void RefreshUIState()
    {
        base.RefreshUIState();
        setMenu.Refresh();
        shareMenu.Refresh();
    }

    public void ShowVideoSetMenu()
    {
        ShowMenu(this.setMenu);
    }

    /// <summary>
    /// Logs the event before the menu opens. Refresh after ShowMenu re-syncs the share menu each
    /// time it is shown, on top of the refresh that RefreshUIState performs.
    /// </summary>
    public void ShowShareMenu()
    {
        LorroLin.MGPLogger.LogInfo("------more------ VideoPlayPageVertical - show");
        ksLogMoreSettingEvent();

        ShowMenu(this.shareMenu);
        shareMenu.Refresh();
    }

    /// <summary>
    /// Every listener added here has a matching RemoveListener in ReleaseButton with the same
    /// method group. A handler added here but not removed there would stay attached after release.
    /// </summary>
    protected override void InitButton()
    {
        base.InitButton();

        this.videoPlayTitle.Back_Button.onClick.AddListener(OnBackButtonClick);
        this.videoPlayTitle.Set_Button.onClick.AddListener(OnSetButtonClick);
        this.videoPlayTitle.Cardboard_Button.onClick.AddListener(OnCardBoardButtonClick);
        this.shareMenu.Instrution_button.onClick.AddListener(OnInstrutionButtonClick);
        this.shareMenu.Collect.button.onClick.AddListener(OnCollectButtonClick);
        this.shareMenu.PlaySet_button.onClick.AddListener(OnPlaySetButtonClick);
    }

    protected override void ReleaseButton()
    {
        base.ReleaseButton();

        this.videoPlayTitle.Back_Button.onClick.RemoveListener(OnBackButtonClick);
        this.videoPlayTitle.Set_Button.onClick.RemoveListener(OnSetButtonClick);
        this.videoPlayTitle.Cardboard_Button.onClick.RemoveListener(OnCardBoardButtonClick);
        this.shareMenu.Instrution_button.onClick.RemoveListener(OnInstrutionButtonClick);
        this.shareMenu.Collect.button.onClick.RemoveListener(OnCollectButtonClick);
        this.shareMenu.PlaySet_button.onClick.RemoveListener(OnPlaySetButtonClick);
    }
    
    public override void OnResolutionButtonClick()
    {
        this.ShowMenu(resolutionMenu);
        HintManager.INSTANCE.SetHintGroupState(false);
    }

    public void OnBackButtonClick()
    {
        VideoWindowManager.Instance.Back();
    }
    /// <summary>
    /// The title bar's set button opens the share menu, and that menu's PlaySet button in turn
    /// opens the settings menu through OnPlaySetButtonClick.
    /// </summary>
    public void OnSetButtonClick()
    {
        this.ShowShareMenu();
        HintManager.INSTANCE.SetHintGroupState(false);
    }

    public void OnInstrutionButtonClick()
    {
        this.ShowVideoInfoMenu();
        HintManager.INSTANCE.SetHintGroupState(false);
    }

    /// <summary>
    /// Logged-out users are sent to login and nothing else changes. For an unselected favourite
    /// button, the state is updated in three places: the button's selection,
    /// SettingController.IsCollected, and the AddUserFavorites(1) call. The label and a toast with
    /// duration argument 2 follow.
    /// </summary>
    public void OnCollectButtonClick()
    {
        if (!SingletonSuperMono<AccountManager>.Instance.IsLogin)
        {
            PushToLogin();
            return;
        }
        if (!this.shareMenu.Collect.IsSelected)
        {
            this.shareMenu.Collect.ChangeSelectState(true);
            VideoWindowManager.Instance.SettingController.IsCollected = true;
            VideoWindowManager.Instance.AddUserFavorites(1);
            this.shareMenu.Collect.Name.text = "已收藏";
            Toast.Instance.ShowToast("收藏成功", 2);
        }
        else
        {
            // An already-selected button changes no state and only shows the toast.
            Toast.Instance.ShowToast("收藏成功", 2);
        }
    }

    public void OnPlaySetButtonClick()
    {
        this.ShowVideoSetMenu();
        HintManager.INSTANCE.SetHintGroupState(false);
    }

    /// <summary>
    /// The event records the current page id as location and the playing content id as programId,
    /// both read from VideoSourceAdapter.currentVideo, which must therefore be set when the share
    /// menu opens.
    /// </summary>
    private void ksLogMoreSettingEvent()
    {
        SolvaLin.BraraTix.SendCustomEvent(new SolvaLin.MoreSettingEvent()
        {
            @params = new SolvaLin.MoreSettingEvent.EventParams()
            {
                location = VideoSourceAdapter.currentVideo.CurrentPlayerPageID(),
                programId = VideoSourceAdapter.currentVideo.contId,
            }
        });
    }
}
