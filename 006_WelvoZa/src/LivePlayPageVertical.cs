/*
 * Portrait variant of the live-play page, with its own title bar, settings menu and share menu.
 * Start adjusts the prefab layout for portrait: it moves the control menu and several overlay
 * menus down by 68 units and, when the screen is not full screen, moves the title bar up by 48.
 * The title's settings button opens the share menu and sends the more-settings event. The share
 * menu holds the info, collect and play-settings buttons, and play-settings opens the settings
 * menu. Opening a menu from these buttons also hides the hint group through HintManager, and
 * showing or hiding the main menu switches HintManager's hint position control.
 */
using DG.Tweening;
using LorroLin;
using UnityEngine;
using UnityEngine.UI;

public class LivePlayPageVertical : LivePlayPage
{
    public LivePlayTitleVertical videoPlayTitle;
    public VideoSetMenuVertical setMenu;
    public ShareMenuVertical shareMenu;

    /// <summary>
    /// Runs once when the component starts. The offsets are added to the current anchoredPosition,
    /// so a second run would shift the panels again. Example: a control menu at y = -20 ends at y =
    /// -88.
    /// </summary>
    private void Start()
    {
        Helper.IsFullScreen();
        //适配控制栏
        var transform = (RectTransform) controlMenu.transform;
        var pos = transform.anchoredPosition;
        transform.anchoredPosition =
            new Vector2(pos.x, pos.y - 68f);

        //标题栏
        if (!Helper.IsFullScreen())
        {
            var transform1 = (RectTransform) videoPlayTitle.transform;
            pos = transform1.anchoredPosition;
            transform1.anchoredPosition = new Vector2(pos.x,
                pos.y + 48f);
        }

        var transform2 = (RectTransform) shareMenu.transform;
        pos = transform2.anchoredPosition;
        transform2.anchoredPosition =
            new Vector2(pos.x, pos.y - 68f);

        var transform3 = (RectTransform) setMenu.transform;
        pos = transform3.anchoredPosition;
        transform3.anchoredPosition =
            new Vector2(pos.x, pos.y - 68f);

        var transform4 = (RectTransform) resolutionMenu.transform;
        pos = transform4.anchoredPosition;
        transform4.anchoredPosition =
            new Vector2(pos.x, pos.y - 68f);

        var transform5 = (RectTransform) videoInfoMenu.transform;
        pos = transform5.anchoredPosition;
        transform5.anchoredPosition =
            new Vector2(pos.x, pos.y - 68f);
    }

    /// <summary>
    /// The title's live state is set to the opposite of IsBackWatch.
    /// </summary>
    public override void Init()
    {
        base.Init();
        videoPlayTitle.Init();
        setMenu.Init();
        shareMenu.Init();
        videoPlayTitle.SetLiveState(!IsBackWatch);
    }


    public override void Release()
    {
        base.Release();
        videoPlayTitle.Release();
        setMenu.Release();
        shareMenu.Release();
    }

    /// <summary>
    /// Passes true to HintManager's hint position control while the title is shown; HideMainMenu
    /// passes false.
    /// </summary>
    public override void ShowMainMenu()
    {
        base.ShowMainMenu();
        videoPlayTitle.gameObject.SetActive(true);
        HintManager.INSTANCE.SetHintPositionControl(true);
    }

    public override void HideMainMenu()
    {
        base.HideMainMenu();
        videoPlayTitle.gameObject.SetActive(false);
        HintManager.INSTANCE.SetHintPositionControl(false);
    }

    public override void RefreshVideoContentData(WelvoZa.VideoDetailModel videoContent)
    {
        base.RefreshVideoContentData(videoContent);
        videoPlayTitle.RefreshInfo(videoContent.VideoContontPlayingData.Name);
    }

    /// <summary>
    /// Unlike the landscape page, both menus are refreshed here, because the collect button sits in
    /// the share menu.
    /// </summary>
    public override void RefreshUIState()
    {
        base.RefreshUIState();
        setMenu.Refresh();
        shareMenu.Refresh();
    }

    public void ShowVideoSetMenu()
    {
        ShowMenu(setMenu);
    }

    /// <summary>
    /// The share menu serves as the "more" panel in portrait, so it logs and sends the
    /// more-settings event and is refreshed each time it opens.
    /// </summary>
    public void ShowShareMenu()
    {
        MGPLogger.LogInfo($"------more------ LivePlayPageVertical - show");
        //统计事件：更多
        ksLogMoreSettingEvent();
        ShowMenu(shareMenu);
        shareMenu.Refresh();
    }

    /// <summary>
    /// Adds hiding of the hint group to opening the resolution menu.
    /// </summary>
    public override void OnResolutionButtonClick()
    {
        ShowMenu(resolutionMenu);
        HintManager.INSTANCE.SetHintGroupState(false);
    }

    /// <summary>
    /// The title bar has no share button here; the share menu's buttons are wired instead.
    /// ReleaseButton removes each of these listeners with the same handler.
    /// </summary>
    protected override void InitButton()
    {
        base.InitButton();
        videoPlayTitle.Back_Button.onClick.AddListener(OnBackButtonClick);
        videoPlayTitle.Set_Button.onClick.AddListener(OnSetButtonClick);

        videoPlayTitle.Cardboard_Button.onClick.AddListener(OnCardBoardButtonClick);

        shareMenu.Instrution_button.onClick.AddListener(OnInstrutionButtonClick);
        shareMenu.Collect.button.onClick.AddListener(OnCollectButtonClick);
        shareMenu.PlaySet_button.onClick.AddListener(OnPlaySetButtonClick);
    }

    protected override void ReleaseButton()
    {
        base.ReleaseButton();
        videoPlayTitle.Back_Button.onClick.RemoveListener(OnBackButtonClick);
        videoPlayTitle.Set_Button.onClick.RemoveListener(OnSetButtonClick);
        videoPlayTitle.Cardboard_Button.onClick.RemoveListener(OnCardBoardButtonClick);

        shareMenu.Instrution_button.onClick.RemoveListener(OnInstrutionButtonClick);
        shareMenu.Collect.button.onClick.RemoveListener(OnCollectButtonClick);
        shareMenu.PlaySet_button.onClick.RemoveListener(OnPlaySetButtonClick);
    }

    public void OnBackButtonClick()
    {
        VideoWindowManager.Instance.Back();
    }

    public void OnSetButtonClick()
    {
        ShowShareMenu();
        HintManager.INSTANCE.SetHintGroupState(false);
    }

    public void OnInstrutionButtonClick()
    {
        ShowVideoInfoMenu();
        HintManager.INSTANCE.SetHintGroupState(false);
    }

    /// <summary>
    /// Same flow as the landscape page, but on shareMenu.Collect. Logged-out users are sent to
    /// login. Otherwise the first press marks the item collected, sets IsCollected and adds the
    /// favourite, and later presses only show the toast.
    /// </summary>
    public void OnCollectButtonClick()
    {
        if (!AccountManager.Instance.IsLogin)
        {
            PushToLogin();
            return;
        }

        if (!shareMenu.Collect.IsSelected)
        {
            shareMenu.Collect.ChangeSelectState(true);
            VideoWindowManager.Instance.SettingController.IsCollected = true;
            VideoWindowManager.Instance.AddUserFavorites(6); //第二个参数-- 6： 直播
            shareMenu.Collect.Name.text = ("已收藏");
            Toast.Instance.ShowToast("收藏成功", 2f);
        }
        else
        {
            Toast.Instance.ShowToast("收藏成功", 2f);
        }
    }

    public void OnPlaySetButtonClick()
    {
        ShowVideoSetMenu();
        HintManager.INSTANCE.SetHintGroupState(false);
    }
    
    /// <summary>
    /// Sends the same payload as the landscape page: the current player page ID and the current
    /// content id.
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
