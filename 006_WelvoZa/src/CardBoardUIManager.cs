/*
 * Drives the head-mounted (cardboard) video player screen, linking the control bar and its pop-up
 * menus to the player, the window manager and system volume and brightness. Init wires every
 * button, slider and manager event to this class, and Release removes the same set, so the two
 * must be called in pairs. Player time and state callbacks keep the control bar in step, handle
 * live sources separately and stop trial playback at its limit by opening the end-of-trial and
 * purchase dialogs. One open pop-up menu and its button are tracked together, and a lock mode
 * makes the screen follow the head each frame until unlocked.
 */
using System;
using System.Globalization;
using LANMETO.Engine;
using WelvoZa;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;
using UnityEngine.UI;
using LorroLin;
using IxvoRa;
using IxvoRa.Method;
using IxvoRa.Class;
using VideoPlayerMediaPlayerState = MediaPlayerPlayState;



public class CardBoardUIManager : AbstractUIManager, IVideoPlayPage
{

    /// <summary>
    /// Always returns this instance; assignments are ignored.
    /// </summary>
    public IVideoPlayPage CurrentPage { get => this; set { } }

    public CardBoardControlMenu ControlMenu;
    public CardBoardVoiceSetMenu VoiceSetMenu;
    public CardBoardRateSetMenu RateSetMenu;
    public CardBoardDramaMenu DramaMenu;
    public CardBoardDramaVarietyMenu DramaVarietyMenu;
    public CardboardScreenSetMenu ScreenSetMenu;
    public CardboardBrightnessSetMenu BrightnessSetMenu;
    public CardBoardExplanationMenu ExplanationMenu;
    public CardboardPurchaseDialog purchaseDialog;
    public WatchEndMenuCardbrod WatchEndMenuCardbrodMenu;
    public TryItEndDialog tryItEndDialog;
    public Button UnlockButton;
    public CardBoardToast PopToast;
    public LivingProgramPage livingProgramPage;

    /// <summary>
    /// Loading indicator object toggled by LoadingAnimatonState; the property below only wraps this
    /// field.
    /// </summary>
    [SerializeField]
    private GameObject _LoadingAnimaton;
    public GameObject LoadingAnimaton
    {
        get { return _LoadingAnimaton; }
        set { _LoadingAnimaton = value; }
    }
    [SerializeField]
    public Text _PlaySpeed;
    public Text PlaySpeed
    {
        get { return _PlaySpeed; }
        set { _PlaySpeed = value; }
    }

    /// <summary>
    /// Only stored and exposed here; this class does not read it.
    /// </summary>
    private bool isFirstEnter = true;
    public bool IsFirstEnter
    {
        get => isFirstEnter;
        set => isFirstEnter = value;
    }


    /// <summary>
    /// The pop-up menu currently open, kept paired with menuControlButton; both are null when no
    /// pop-up is open.
    /// </summary>
    private BaseMenu currentMenu;
    private ControlButtonItem menuControlButton;

    /// <summary>
    /// Created in Init and cleared in Release; while the view is locked, Update makes the TV
    /// surface follow the gyro transform and the UI follow it horizontally.
    /// </summary>
    private FollowTransform TvFollow;
    private FollowTransform UIFollow;
    /// <summary>
    /// Passed to the countdown info pages as their ShowTime flag.
    /// </summary>
    private bool showRightTime;
    public bool ShowRightTime { get => showRightTime; set => showRightTime = value; }

    public override void Init()
    {
        // Each sub-menu is initialised before listeners are attached to its buttons and sliders
        // below.
        ControlMenu.Init();
        VoiceSetMenu.Init();
        RateSetMenu.Init();
        DramaMenu.Init();
        DramaVarietyMenu.Init();
        ScreenSetMenu.Init();
        BrightnessSetMenu.Init();
        ExplanationMenu.Init();
        WatchEndMenuCardbrodMenu.Init();

        ControlMenu.BackButton.onClick.AddListener(OnBackButtonClick);
        ControlMenu.PlayButton.onClick.AddListener(OnPlayButtonClick);
        ControlMenu.PauseButton.onClick.AddListener(OnPauseButtonClick);
        ControlMenu.VoiceButton.button.onClick.AddListener(OnVoiceButtonClick);
        ControlMenu.RateButton.button.onClick.AddListener(OnRateButtonClick);
        ControlMenu.ScreenButton.button.onClick.AddListener(OnScreenButtonClick);
        ControlMenu.BrightnessButton.button.onClick.AddListener(OnBrightnessButtonClick);
        // Releasing the progress slider seeks through SliderEndAction, which chooses between
        // normal and live seeking.
        ControlMenu.progress.SliderEndAction += SliderEndAction;
        ControlMenu.LockButton.onClick.AddListener(OnLockViewButtonClick);

        VoiceSetMenu.AddButton.onClick.AddListener(OnAddVoiceButtonClick);
        VoiceSetMenu.ReduceButton.onClick.AddListener(OnReduceButtonClick);
        VoiceSetMenu.progress.SliderEndAction += SetVolume;
        // The voice button icon follows the mute state reported by the volume menu.
        VoiceSetMenu.OnMuteStateChange += ControlMenu.SetVoiceIcon;
        BrightnessSetMenu.AddButton.onClick.AddListener(OnAddBrightnessButtonClick);
        BrightnessSetMenu.ReduceButton.onClick.AddListener(OnReduceBrightnessButtonClick);
        BrightnessSetMenu.progress.SliderEndAction += SetBrightness;

        UnlockButton.onClick.AddListener(OnUnlockViewButtonClick);

        RateSetMenu.OnRateItemCallBack = OnRateItemClick;
        DramaMenu.OnCardClick = OnDramaMenuCardClick;
        DramaVarietyMenu.OnCardClick = OnDramaVarietyMenuCardClick;
        // Data loaded by the window manager flows back through these events to refresh the episode
        // lists, durations and resolution menus.
        VideoWindowManager.Instance.OnGetVideoContent += RefreshVideoContentData;
        VideoWindowManager.Instance.OnGetVideoUrlInfo += RefreshVideoUrlInfoData;
        VideoWindowManager.Instance.OnChangeVideoResolutionSuccess += OnChangeVideoRateUrlSuccess;
        VideoWindowManager.Instance.OnChangeVideoResolutionFailed += OnChangeVideoRateFailed;
        MediaPlayerManager.Instance.OnPlaybackStateDidChange += OnPlayerStateChangeCallback;
        MediaPlayerManager.Instance.mediaPlayer.PlayVideoTimeChangeAction += OnPlayTimeChange;
        MediaPlayerManager.Instance.OnPlaybackDidFinish += OnPlaybackDidFinishCallback;
        // Volume changes made elsewhere are received here by name and mirrored on the volume
        // slider.
        SingletonSuperMono<NotificationCenter>.Instance.AddObsever("Voice_Change_Message", OnVolumeChange);

        // The follow helpers must exist before LockView or Update run in lock mode, since both
        // call them without null checks.
        TvFollow = new FollowTransform();
        TvFollow.Init(LanmetoGyroCtrl.GyroCtrl.transform, MediaPlayerManager.Instance.tvScaleTransform);
        UIFollow = new FollowTransform();
        UIFollow.Init(LanmetoGyroCtrl.GyroCtrl.transform, transform);

        // The end-of-trial dialog can replay from the start, and its membership and pay actions
        // both open the purchase dialog.
        tryItEndDialog.RePlayVideoAction += CardBoardPurchasedDialogRePlayVideoAction;
        tryItEndDialog.GotoMemberShipAction += ShowCardBoardPurchaseDialog;
        tryItEndDialog.GotoPayAction += ShowCardBoardPurchaseDialog;
    }

    public override void Release()
    {
        // Mirrors Init step by step; each subscription added there is removed here so repeated
        // Init/Release cycles do not stack duplicate handlers.
        ControlMenu.Release();
        VoiceSetMenu.Release();
        RateSetMenu.Release();
        DramaMenu.Release();
        DramaVarietyMenu.Release();
        ScreenSetMenu.Release();
        BrightnessSetMenu.Release();
        ExplanationMenu.Release();
        WatchEndMenuCardbrodMenu.Release();

        ControlMenu.BackButton.onClick.RemoveListener(OnBackButtonClick);
        ControlMenu.PlayButton.onClick.RemoveListener(OnPlayButtonClick);
        ControlMenu.PauseButton.onClick.RemoveListener(OnPauseButtonClick);
        ControlMenu.VoiceButton.button.onClick.RemoveListener(OnVoiceButtonClick);
        ControlMenu.RateButton.button.onClick.RemoveListener(OnRateButtonClick);
        ControlMenu.ScreenButton.button.onClick.RemoveListener(OnScreenButtonClick);
        ControlMenu.BrightnessButton.button.onClick.RemoveListener(OnBrightnessButtonClick);
        ControlMenu.progress.SliderEndAction -= SliderEndAction;
        ControlMenu.LockButton.onClick.RemoveListener(OnLockViewButtonClick);

        VoiceSetMenu.AddButton.onClick.RemoveListener(OnAddVoiceButtonClick);
        VoiceSetMenu.ReduceButton.onClick.RemoveListener(OnReduceButtonClick);
        VoiceSetMenu.progress.SliderEndAction -= SetVolume;
        VoiceSetMenu.OnMuteStateChange -= ControlMenu.SetVoiceIcon;
        BrightnessSetMenu.AddButton.onClick.RemoveListener(OnAddBrightnessButtonClick);
        BrightnessSetMenu.ReduceButton.onClick.RemoveListener(OnReduceBrightnessButtonClick);
        BrightnessSetMenu.progress.SliderEndAction -= SetBrightness;

        UnlockButton.onClick.RemoveListener(OnUnlockViewButtonClick);

        RateSetMenu.OnRateItemCallBack = null;
        DramaMenu.OnCardClick = null;
        DramaVarietyMenu.OnCardClick = null;
        VideoWindowManager.Instance.OnGetVideoContent -= RefreshVideoContentData;
        VideoWindowManager.Instance.OnGetVideoUrlInfo -= RefreshVideoUrlInfoData;
        VideoWindowManager.Instance.OnChangeVideoResolutionSuccess -= OnChangeVideoRateUrlSuccess;
        VideoWindowManager.Instance.OnChangeVideoResolutionFailed -= OnChangeVideoRateFailed;
        MediaPlayerManager.Instance.OnPlaybackStateDidChange -= OnPlayerStateChangeCallback;
        MediaPlayerManager.Instance.mediaPlayer.PlayVideoTimeChangeAction -= OnPlayTimeChange;
        MediaPlayerManager.Instance.OnPlaybackDidFinish -= OnPlaybackDidFinishCallback;
        SingletonSuperMono<NotificationCenter>.Instance.RemoveObsever("Voice_Change_Message", OnVolumeChange);

        // Follow helpers are reset before being dropped, so nothing stays moved by lock mode.
        TvFollow.Reset();
        UIFollow.Reset();
        TvFollow = null;
        UIFollow = null;

        tryItEndDialog.RePlayVideoAction -= CardBoardPurchasedDialogRePlayVideoAction;
        tryItEndDialog.GotoMemberShipAction -= ShowCardBoardPurchaseDialog;
        tryItEndDialog.GotoPayAction -= ShowCardBoardPurchaseDialog;
    }

    /// <summary>
    /// When playback finishes, lock mode is left so the normal UI and skybox come back.
    /// </summary>
    private void OnPlaybackDidFinishCallback(int code, string message)
    {
        LockView(false);
    }

    void OnEnable()
    {
        // Showing this page switches the window manager's video UI to its shown state and
        // re-checks whether the purchase dialog must be visible.
        VideoWindowManager.Instance.ChangeVideoUIState(VideoUIStateEnum.show);
        IsShowCardboardPurchasedDialog();
    }

    void OnDisable()
    {
        // The null-conditional skips the state change when no window manager instance is
        // available.
        VideoWindowManager.Instance?.ChangeVideoUIState(VideoUIStateEnum.hide);
        PopToast.Hide();
    }

    void OnDestroy()
    {
        // Removes the volume observer and player time listener again and restores the gaze pointer
        // according to whether the SDK reports VR mode.
        SingletonSuperMono<NotificationCenter>.Instance?.RemoveObsever("Voice_Change_Message", OnVolumeChange);
        LANMETOGazeHelper.ShowGazeAndRecenterButton(LanmetoManager.SDK.IsVRMode);
        MediaPlayerManager.Instance.mediaPlayer.PlayVideoTimeChangeAction -= OnPlayTimeChange;

    }

    /// <summary>
    /// Refreshes the episode list matching the program type; trailers and sources with no type
    /// return early, and program types other than TV and variety leave both lists unchanged.
    /// </summary>
    public void RefreshVideoContentData(VideoDetailModel videoContent)
    {
        if (VideoSourceAdapter.currentVideo.sourceEnum == PlaySourceEnum.None || VideoSourceAdapter.currentVideo.sourceEnum == PlaySourceEnum.Trailer)//预告类型，影视信息写死
        {
            return;
        }
        switch (videoContent.VideoProgramType)
        {
            case VideoProgramType.TV:
                DramaMenu.RefreshData(videoContent);
                break;
            case VideoProgramType.Variety_show:
                DramaVarietyMenu.RefreshData(videoContent);
                break;
        }
    }
    public void RefreshVideoUrlInfoData(VideoPlayUrlModel urlInfo)
    {
        // Duration is read in seconds and turned into milliseconds; for example "5400" becomes
        // 5400000, which the total time label then formats.
        int totalTime = urlInfo.Content.Duration.ToInt()*1000;
        ControlMenu.totalTimeValue = totalTime;
        ControlMenu.TotalTime.text = Helper.SwitchTime(totalTime);

        // The resolution menu is rebuilt from the URL info and then marked with the resolution
        // currently in use, before the control bar label is set to it.
        RateSetMenu.RefreshRate(urlInfo);
        RateSetMenu.SetData(VideoWindowManager.Instance.currentResolutionType);
        ControlMenu.SetRateText(VideoWindowManager.Instance.currentResolutionType);
        // New URL info can change live or trial status, so the purchase dialog visibility is
        // decided again.
        IsShowCardboardPurchasedDialog();
    }

    /// <summary>
    /// 视频画面锁定
    /// </summary>
    public void OnLockViewButtonClick()
    {
        // Entering lock mode is handled by LockView; Update then keeps the screen following the
        // head.
        LockView(true);
    }

    /// <summary>
    /// 视频画面解锁
    /// </summary>
    public void OnUnlockViewButtonClick()
    {
        LockView(false);
    }

    /// <summary>
    /// 返回按钮
    /// </summary>
    public void OnBackButtonClick()
    {
        // Any open pop-up is closed before navigating back so its button selection does not
        // survive.
        HideCurrentPopMenu();
        VideoWindowManager.Instance.Back();

    }

    /// <summary>
    /// 播放按钮
    /// </summary>
    public override void OnPlayButtonClick()
    {

        MGPLogger.LogInfo("OnPlayButtonClick::::" + MediaPlayerManager.Instance.GetPlayState());
        // Play is only issued from the paused state; in any other state the button just closes the
        // open pop-up.
        if (MediaPlayerManager.Instance.GetPlayState() ==(int)VideoPlayerMediaPlayerState.Paused)
        {
            IxvoRa.Class.Singleton<VideoPlayerManager>.Instance.Play();
            ControlMenu.ShowPause();
        }
        HideCurrentPopMenu();
    }

    /// <summary>
    /// 暂停按钮
    /// </summary>
    public override void OnPauseButtonClick()
    {
        MGPLogger.LogInfo("OnPauseButtonClick::::" + MediaPlayerManager.Instance.GetPlayState());

        // Pause is only issued while playing; the control bar then shows the play button.
        if (MediaPlayerManager.Instance.GetPlayState()==(int)VideoPlayerMediaPlayerState.Playing)
        {
            IxvoRa.Class.Singleton<VideoPlayerManager>.Instance.Pause();
            ControlMenu.ShowPlay();
        }
        HideCurrentPopMenu();
    }

    /// <summary>
    /// 音量按钮
    /// </summary>
    public void OnVoiceButtonClick()
    {
        // Each settings button toggles its own pop-up through OnControlButtonClick, which keeps at
        // most one open.
        OnControlButtonClick(ControlMenu.VoiceButton, VoiceSetMenu);
    }

    /// <summary>
    /// 码率按钮
    /// </summary>
    public void OnRateButtonClick()
    {
        OnControlButtonClick(ControlMenu.RateButton, RateSetMenu);
    }

    /// <summary>
    /// 屏幕设置按钮
    /// </summary>
    public void OnScreenButtonClick()
    {
        OnControlButtonClick(ControlMenu.ScreenButton, ScreenSetMenu);
    }

    /// <summary>
    /// 亮度按钮
    /// </summary>
    public void OnBrightnessButtonClick()
    {
        OnControlButtonClick(ControlMenu.BrightnessButton, BrightnessSetMenu);
    }

    /// <summary>
    /// 交互按钮点击
    /// </summary>
    private void OnControlButtonClick(ControlButtonItem button, BaseMenu menu)
    {
        // Ignored while the purchase dialog is visible, so no pop-up opens over it. Otherwise the
        // clicked button toggles, the previously open menu is hidden and its button deselected,
        // and the pair is remembered only if the new state is selected. Example: with the rate
        // menu open, clicking voice selects voice, shows its menu, hides the rate menu and
        // deselects rate; clicking voice again deselects it and leaves no menu open.
        if (purchaseDialog.gameObject.activeSelf) return;
        button.ChangeSelectState(!button.IsSelected);
        menu.gameObject.SetActive(button.IsSelected);
        currentMenu?.gameObject.SetActive(false);
        menuControlButton?.ChangeSelectState(false);
        currentMenu = button.IsSelected ? menu : null;
        menuControlButton = button.IsSelected ? button : null;
    }

    /// <summary>
    /// Closes whichever pop-up is open and clears the tracked pair; safe to call when none is open.
    /// </summary>
    public void HideCurrentPopMenu()
    {
        currentMenu?.gameObject.SetActive(false);
        menuControlButton?.ChangeSelectState(false);
        currentMenu = null;
        menuControlButton = null;

    }

    /// <summary>
    /// 增加音量按钮
    /// </summary>
    public void OnAddVoiceButtonClick()
    {
        // After each step the system volume is read back so the slider shows the value actually
        // applied.
        MGVRRouter.SetVolumeUp();
        VoiceSetMenu.SetProgress(MGVRRouter.GetSystemVolume());
    }

    /// <summary>
    /// 减小音量按钮
    /// </summary>
    public void OnReduceButtonClick()
    {
        MGVRRouter.SetVolumeDown();
        VoiceSetMenu.SetProgress(MGVRRouter.GetSystemVolume());
    }

    /// <summary>
    /// 设置音量
    /// </summary>
    /// <param name="message"></param>
    public void OnVolumeChange(AbstractNotificationMessage message)
    {
        // Only VoiceCallbackMessage carries a volume; other message types are ignored.
        if (message is VoiceCallbackMessage)
        {
            VoiceCallbackMessage voiceCallbackMessage = message as VoiceCallbackMessage;
            VoiceSetMenu.SetProgress(voiceCallbackMessage.volume);
        }
    }

    /// <summary>
    /// 增加亮度按钮
    /// </summary>
    public void OnAddBrightnessButtonClick()
    {
        // As with volume, the brightness slider is set from the value read back after the step.
        MGVRRouter.SetBrightnessUp();
        BrightnessSetMenu.SetProgress(MGVRRouter.GetSystemBrightness());
    }

    /// <summary>
    /// 减小亮度按钮
    /// </summary>
    public void OnReduceBrightnessButtonClick()
    {
        MGVRRouter.SetBrightnessDown();
        BrightnessSetMenu.SetProgress(MGVRRouter.GetSystemBrightness());
    }

    /// <summary>
    /// 设置亮度
    /// </summary>
    /// <param name="message"></param>
    public void OnBrightnessChange(AbstractNotificationMessage message)
    {
        // Takes the volume field of a VoiceCallbackMessage and shows it on the brightness slider;
        // other messages are ignored.
        if (message is VoiceCallbackMessage)
        {
            VoiceCallbackMessage voiceCallbackMessage = message as VoiceCallbackMessage;
            BrightnessSetMenu.SetProgress(voiceCallbackMessage.volume);
        }
    }

    /// <summary>
    /// 更换码率成功
    /// </summary>
    /// <param name="rateType"></param>
    public void OnChangeVideoRateUrlSuccess(ResolutionType rateType)
    {
        // Selects the menu item matching the new resolution and updates the label; if no item
        // matches, the selection and label stay as they were.
        RateSetItem rateSetItem = RateSetMenu.rateSetItems.Find((RateSetItem a) => { return a.Value == rateType; });
        if (rateSetItem != null)
        {
            RateSetMenu.currentItem?.SetSelectState(false);
            RateSetMenu.currentItem = rateSetItem;
            RateSetMenu.currentItem.SetSelectState(true);
            ControlMenu.SetRateText(RateSetMenu.currentItem.Value);
        }
        // Clearing this flag ends the pending change started in OnRateItemClick.
        VideoWindowManager.Instance.IsRateChanging = false;
    }

    /// <summary>
    /// 更换码率错误
    /// </summary>
    public void OnChangeVideoRateFailed()
    {
        // On failure the selection is moved back to the resolution the window manager still
        // reports as current, undoing the choice shown in OnRateItemClick.
        RateSetItem rateSetItem = RateSetMenu.rateSetItems.Find((RateSetItem a) => { return a.Value == VideoWindowManager.Instance.currentResolutionType; });
        if (rateSetItem != null)
        {
            RateSetMenu.currentItem?.SetSelectState(false);
            RateSetMenu.currentItem = rateSetItem;
            RateSetMenu.currentItem.SetSelectState(true);
            ControlMenu.SetRateText(RateSetMenu.currentItem.Value);
        }
        VideoWindowManager.Instance.IsRateChanging = false;
    }

    /// <summary>
    /// 播放器状态回调
    /// </summary>
    /// <param name="index">(MediaPlayerPlayState)</param>
    public void OnPlayerStateChangeCallback(int index)
    {
        // The state is read from the player manager rather than from index; only Playing and
        // Paused change the play and pause buttons.
        MediaPlayerPlayState state = (MediaPlayerPlayState)MediaPlayerManager.Instance.GetPlayState();
        MGPLogger.LogInfo(("OnPlayerStateChangeCallback play state: " + state));

        switch (state)
        {
            case MediaPlayerPlayState.Playing:
                ControlMenu.ShowPause();
                break;
            case MediaPlayerPlayState.Paused:
                ControlMenu.ShowPlay();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 播放时间改变回调
    /// </summary>
    /// <param name="playTime"></param>
    /// <param name="totalTime"></param>
    public void OnPlayTimeChange(float playTime, float totalTime)
    {
        // On-demand sources show elapsed and total time and a proportional slider; live sources
        // take text and slider position from the player source instead.
        if (!CheckoutIsLiving())
        {
            // Time labels are not updated while stopped, so a finished video keeps its last
            // display.
            if (MediaPlayerManager.Instance.GetPlayState() != (int)VideoPlayerMediaPlayerState.Stopped)
            {

                ControlMenu.playTimeValue = playTime;
                ControlMenu.CurrentTime.text = Helper.SwitchTime(ControlMenu.playTimeValue);

                // Total time is rewritten only when it differs, covering durations that change
                // after the URL info was applied.
                if (ControlMenu.totalTimeValue != totalTime)
                {
                    ControlMenu.totalTimeValue = totalTime;
                    ControlMenu.TotalTime.text = Helper.SwitchTime(totalTime);
                }

                // While the pointer holds the slider, the position is left alone so the user's
                // drag is not overwritten.
                if (!ControlMenu.progress.IsPointDownEnter)
                {
                    // Guarding against zero avoids a division by zero; for example 30000 of 120000
                    // gives a slider value of 0.25.
                    if (totalTime > 0)
                        ControlMenu.progress.value = playTime / totalTime;
                }
            }
            //试看到时间结束
            VideoPlayUrlModel urlInfo = VideoWindowManager.Instance.VideoUrlInfo;
            if (urlInfo != null)
            {
                // Trial length arrives in seconds and is multiplied by 1000 before comparing with
                // playTime; "300" gives 300000. A length of zero or less never triggers this stop.
                var seeDuration = Convert.ToInt32(urlInfo.UrlInfo.TrySeeDuration) * 1000;
                if (VideoWindowManager.Instance.isTrialVideo() && seeDuration > 0 && playTime >= seeDuration)
                {
                    // The reached time is stored on the window manager, playback pauses, the
                    // purchase dialog is hidden and the end-of-trial dialog is filled and shown.
                    VideoWindowManager.Instance.needSeekTime = playTime;
                    MediaPlayerManager.Instance.Pause();
                    purchaseDialog.OnDialogHide();
                    tryItEndDialog.Init(urlInfo);
                    tryItEndDialog.ShowDialog();
                }
            }
        }
        else
        {
            var state = MediaPlayerManager.Instance.GetPlayState();
            if (state == (int)VideoPlayerMediaPlayerState.Playing)//过滤掉最开始加载进来显示0点的情况
            {
                // For live sources the total time label carries the source's seek bar time and the
                // current time label is emptied.
                ControlMenu.TotalTime.text = MediaPlayerManager.Instance.currentPlayerSource.GetSeekBarCurrentTime();
                ControlMenu.CurrentTime.text = "";
                if (!ControlMenu.progress.IsPointDownEnter)
                {
                    ControlMenu.progress.value = MediaPlayerManager.Instance.currentPlayerSource.GetSeekBarSliderValue();
                }
            }
        }

    }

    private void Update()
    {
        // Runs each frame; only does work while lock mode is on.
        UpdateLockView();
    }

    void UpdateLockView()
    {
        if (IsLockView)
        {
            // The TV surface follows the gyro fully, while the UI only follows left-right.
            TvFollow.Follow();
            UIFollow.FollowLeftRight();
            // With the C1 controller active, the gaze pointer and recenter button are hidden every
            // frame while locked.
            if (NoloC1Manager.Instance.IsSetC1Controll)
            {
                LANMETOGazeHelper.ShowGazeAndRecenterButton(false);
            }
        }
    }
    /// <summary>
    /// Tracks lock mode; LockView compares against it so the skybox, toasts and follow resets
    /// change only on a real transition.
    /// </summary>
    private bool IsLockView;

    /// <summary>
    /// 锁定视野
    /// </summary>
    public void LockView(bool isLock)
    {
        // The unlock button is shown exactly while locked.
        UnlockButton.gameObject.SetActive(isLock);

        // With the C1 controller the unlock button needs a collider for ray clicks: one is added
        // if missing, sized 100 by 100, and enabled only while locked. Without it any existing
        // collider is disabled, leaving head movement as the way out.
        if (NoloC1Manager.Instance.IsSetC1Controll)
        {
            if (UnlockButton.GetComponent<BoxCollider>() != null)
            {
                UnlockButton.GetComponent<BoxCollider>().size = new Vector3(100, 100, 0);
                UnlockButton.GetComponent<BoxCollider>().enabled = (isLock);
            }
            else
            {
                UnlockButton.gameObject.AddComponent<BoxCollider>();
                UnlockButton.GetComponent<BoxCollider>().size = new Vector3(100, 100, 0);
                UnlockButton.GetComponent<BoxCollider>().enabled = (isLock);
            }
        }
        else
        {
            if (UnlockButton.GetComponent<BoxCollider>() != null)
            {
                UnlockButton.GetComponent<BoxCollider>().enabled = false;
            }
        }

        // Repeated calls with the same value only refresh the unlock button and collider above.
        if (IsLockView != isLock)
        {
            IsLockView = isLock;
            if (!isLock)
            {
                // Unlocking resets both followers, shows the video UI again and restores the
                // skybox stored on the window manager.
                TvFollow.Reset();
                UIFollow.Reset();
                VideoWindowManager.Instance?.ChangeVideoUIState(VideoUIStateEnum.show);
                RenderSettings.skybox = VideoWindowManager.Instance.CurrentSkybox;
                if (NoloC1Manager.Instance.IsSetC1Controll)
                {
                    LANMETOGazeHelper.ShowGazeAndRecenterButton(false);
                }
            }
            else
            {
                // Locking switches the window manager to its lock state, uses the black skybox and
                // shows a toast whose text depends on whether the C1 controller is in use.
                VideoWindowManager.Instance?.ChangeVideoUIState(VideoUIStateEnum.@lock);
                RenderSettings.skybox = VideoWindowManager.Instance.Skybox_black;
                if (NoloC1Manager.Instance.IsSetC1Controll)
                {
                    PopToast.ShowToast("射线点击解锁按钮可取消画面锁定");
                }
                else
                {
                    PopToast.ShowToast("低头可取消画面锁定");
                }
            }
        }
    }

    public void SliderEndAction(float value)
    {
        // On-demand sources seek through OnSeekCallBack, which can restart a stopped video first.
        if (!CheckoutIsLiving())
        {
            OnSeekCallBack(value);
        }
        else
        {
            // For live sources a release at the very end (value 1) does not seek.
            if (value < 1)
            {
                MediaPlayerManager.Instance.Seek(value);
            }
        }
        HideCurrentPopMenu();
    }

    private void OnSeekCallBack(float time)
    {
        MGPLogger.LogInfo("mediaPlayer current state: " + MediaPlayerManager.Instance.mediaPlayer.GetPlayState());
        // A stopped player is restarted before seeking, so dragging after the end still plays from
        // the chosen point.
        if ((VideoPlayerMediaPlayerState)MediaPlayerManager.Instance.GetPlayState() == VideoPlayerMediaPlayerState.Stopped)
        {
            MediaPlayerManager.Instance.mediaPlayer.RePlay();
        }
        MediaPlayerManager.Instance.Seek((time));
    }




    /// <summary>
    /// 显示下层
    /// </summary>
    public void ShowMainMenu()
    {
        // In any mode other than Normal the UI is turned once to face the current horizontal head
        // direction.
        if (MediaPlayerManager.Instance.currentPlayMode.GetPlayMode() != PlayModeEnum.Normal)//普通视屏横向跟踪
        {
            UIFollow.FollowLeftRight();
        }
        ControlMenu.gameObject.SetActive(true);
        ExplanationMenu.ShowThisPanel();
        // The open pop-up is hidden but currentMenu and its button selection are kept, unlike
        // HideMainMenu which clears both.
        currentMenu?.gameObject.SetActive(false);
        DramaMenu.SetActiveState();
        DramaVarietyMenu.SetActiveState();
        livingProgramPage.OpenLivingProgramPage();
        LANMETOGazeHelper.ShowGazeAndRecenterButton(true);
    }

    /// <summary>
    /// 隐藏下层
    /// </summary>
    public void HideMainMenu()
    {
        // Hides the control bar, the open pop-up, explanation, program guide and episode lists,
        // and clears the tracked pop-up pair so no button stays selected.
        ControlMenu.gameObject.SetActive(false);
        currentMenu?.gameObject.SetActive(false);
        ExplanationMenu.CloseThisPanel();
        livingProgramPage.CloseLivingProgramPage();
        currentMenu = null;

        DramaMenu.gameObject.SetActive(false);
        DramaVarietyMenu.gameObject.SetActive(false);
        menuControlButton?.ChangeSelectState(false);
        menuControlButton = null;
        LANMETOGazeHelper.ShowGazeAndRecenterButton(false);
    }

    public bool IsPanorama()
    {
        // True only when the current play mode is Panorama.
        return MediaPlayerManager.Instance.currentPlayMode.GetPlayMode() == PlayModeEnum.Panorama;
    }

    /// <summary>
    /// 设置音量
    /// </summary>
    /// <param name="value"></param>
    public void SetVolume(float value)
    {
        // Called when the volume slider is released; the value is passed straight to the system
        // setting.
        MGVRRouter.SetSystemVolume(value);
    }

    /// <summary>
    /// 设置亮度
    /// </summary>
    /// <param name="value"></param>
    public void SetBrightness(float value)
    {
        MGVRRouter.SetSystemBrightness(value);
    }

    public override void LockControl(bool isLock)
    {
        // Shows or hides the masks above and below the control bar together.
        ControlMenu.LockMaskUIUp.SetActive(isLock);
        ControlMenu.LockMaskUIDown.SetActive(isLock);
    }

    //直播插件特有的功能
    public void CheckPlayerSource()
    {
        // Only the two TV channel sources open the program guide; for any other source the guide
        // is closed if it is open.
        switch (VideoSourceAdapter.currentVideo.sourceEnum)
        {
            case PlaySourceEnum.TVChannelNormal:
                TVChannelNormalLiveOpenLivingProgramPanel();
                break;
            case PlaySourceEnum.TVChannelLive:
                TVChannelLiveOpenLivingProgramPanel();
                break;
            default:
                if (livingProgramPage.gameObject.activeSelf)
                {
                    livingProgramPage.gameObject.SetActive(false);
                }
                break;

        }
    }

    public void TVChannelLiveOpenLivingProgramPanel()
    {
        // The guide is activated before Init and the live program request, and the result
        // callbacks only log the current program or the error.
        livingProgramPage.gameObject.SetActive(true);
        livingProgramPage.Init();
        livingProgramPage.GetLiveProgram((item) =>
        {
            MGPLogger.LogInfo("GetProgramListData Now Play:{0}", item.contName);
        }, (err) =>
        {
            MGPLogger.LogWarning($"GetProgramListData ERROR:{err}");
        });
    }
    public void TVChannelNormalLiveOpenLivingProgramPanel()
    {
        livingProgramPage.gameObject.SetActive(true);
        livingProgramPage.Init();
        // If the action carries a startTime extra, the guide jumps to the date tab for that time
        // and loads its program list; without it the guide opens with no date selected here.
        var action = VideoSourceAdapter.currentVideo.dataAction;

        if (action != null && action.@params != null && action.@params.extra != null)
        {
            if (action.@params.extra.TryGetValue("startTime", out var time))
            {
                // ParseExact needs a string in exactly the 12-digit year-month-day-hour-minute
                // pattern and throws otherwise.
                DateTime targetTime = DateTime.ParseExact(time as string, "yyyyMMddHHmm", CultureInfo.CurrentCulture);
                int hightIndex = livingProgramPage.GetHightDateIndex(targetTime);
                MGPLogger.LogInfo($"GetHightDateIndex hightIndex{hightIndex}");
                // A negative index means the date is not among the guide's dates, so no tab is
                // selected and no list is loaded.
                if (hightIndex >= 0)
                {
                    livingProgramPage.livingProgramDateGroup.SoftClickByIndex(hightIndex);
                    livingProgramPage.GetProgramListData(targetTime);
                }
            }
        }
    }

    void IsShowCardboardPurchasedDialog()
    {
        // Does nothing until the window manager and its URL info exist, so calls from OnEnable
        // before data loads are harmless.
        if (VideoWindowManager.Instance == null) return;
        VideoPlayUrlModel urlInfo = VideoWindowManager.Instance.VideoUrlInfo;
        if (urlInfo == null || urlInfo.UrlInfo == null) return;


        // Live content always shows the purchase dialog, and so does a trial whose allowed length
        // is zero; otherwise the dialog is hidden.
        if (urlInfo.isLive || VideoWindowManager.Instance.isTrialVideo() && System.Convert.ToInt32(urlInfo.UrlInfo.TrySeeDuration) == 0f)//判断试看视频的时候试看时间为0表示需要购买
        {
            purchaseDialog.OnDialogShow(urlInfo.Content.PrdPackageId);
        }
        else
        {
            purchaseDialog.OnDialogHide();
        }
    }

    void ShowCardBoardPurchaseDialog()
    {
        // Reached from the end-of-trial dialog; that dialog is hidden first so only the purchase
        // dialog stays visible.
        if (VideoWindowManager.Instance == null || VideoWindowManager.Instance.VideoUrlInfo == null) return;

        tryItEndDialog.HideDialog();
        purchaseDialog.OnDialogShow(VideoWindowManager.Instance.VideoUrlInfo.Content.PrdPackageId);

    }

    void CardBoardPurchasedDialogRePlayVideoAction()
    {
        // Clearing the stored seek time makes the replay start from the beginning.
        VideoWindowManager.Instance.needSeekTime = 0;
        VideoWindowManager.Instance.ReplayAction();
    }






    #region AbstractUIManager接口实现
    /// <summary>
    /// These interface members have no effect on this page.
    /// </summary>
    public override void HideCurrentHint() { }
    public override void ShowPayHint(string hintstr, UnityAction payAction) { }
    public override void ShowVipHint(UnityAction vipAction) { }
    public override void ShowTryTimePayHint(int tryTime, string priceStr, UnityAction payAction) { }
    public override void ShowTryTimeVipHint(int tryTime, UnityAction vipAction) { }
    public override void ShowDirectionIcon(bool isShow)
    {

    }
    public override void ShowRateHint(string rate)
    {
    }

    public override void ChangeScreenType(ScreenType screenType)
    {
    }
    public override void ShowIdleImage()
    {
    }
    public override void ShowPauseButton()
    {
    }

    public override void ShowLoading(bool isShow)
    {
        // Loading state here only toggles the animation and speed label.
        LoadingAnimatonState(isShow);
    }

    public override void Show()
    {
        ShowMainMenu();
    }

    public override void Hide()
    {
        HideMainMenu();
    }

    //---------------------------控制视频加载animation状态
    public void LoadingAnimatonState(bool active)
    {
        // Both objects are checked with ?. so a missing one is skipped while the other is still
        // toggled.
        MGPLogger.LogInfo("change load animation state to {0}", active);
        LoadingAnimaton?.SetActive(active);
        PlaySpeed?.gameObject.SetActive(active);
    }
    public override void RefreshVideoContent(VideoDetailModel videoContent)
    {
        RefreshVideoContentData(videoContent);
    }

    public override void RefreshVideoUrlInfo(VideoPlayUrlModel VideoUrlInfo)
    {
        RefreshVideoUrlInfoData(VideoUrlInfo);
    }
    public override void ShowCountdownView(PendantProgramModel data, Action<PendantProgramModel> onFinish)
    {
        // Loads both countdown prefabs from Resources and parents them under this page, then makes
        // the page visible.
        if (data == null) return;

        var liveCountdownViewPrefab = Resources.Load<LiveCountdownView>("Prefab/LiveCountdownView");
        var liveCountdownView = UnityEngine.Object.Instantiate(liveCountdownViewPrefab, gameObject.transform);
        liveCountdownView.Data = data;
        // The handler assigned here is replaced by nothing later; the one added with += runs after
        // it, so on finish the page is hidden, onFinish runs, and then the right-hand info page is
        // destroyed.
        liveCountdownView.OnCountDownFinish = (d) =>
        {
            gameObject.SetActive(false);
            onFinish?.Invoke(d);
        };
        gameObject.SetActive(true);
        var livingUnStartPagePrefab = Resources.Load<LivingUnStartInfoUIManager>("Prefab/LivingUnStartPage");
        var countdownRightView = UnityEngine.Object.Instantiate(livingUnStartPagePrefab, gameObject.transform);
        countdownRightView.transform.localScale = Vector3.one;
        // The info page is placed at a fixed local position next to the countdown.
        countdownRightView.transform.localPosition = new Vector3(1083, -37, -253);
        countdownRightView.ShowTime = showRightTime;
        countdownRightView.Data = data;
        liveCountdownView.OnCountDownFinish += (d) =>
        {
            countdownRightView.gameObject.SetActive(false);
            GameObject.Destroy(countdownRightView.gameObject);
        };

    }
    //二合一插件倒计时播放视频
    public override void ShowCountdownViewWithVideo(PendantProgramModel data, Action<PendantProgramModel> onFinish)
    {
        // Only the right-hand info page is created here, positioned like in ShowCountdownView;
        // onFinish is not used.
        var livingUnStartPagePrefab = Resources.Load<LivingUnStartInfoUIManager>("Prefab/LivingUnStartPage");
        var livingUnStartInfoUIManager = UnityEngine.Object.Instantiate(livingUnStartPagePrefab, gameObject.transform);
        livingUnStartInfoUIManager.transform.localScale = Vector3.one;
        livingUnStartInfoUIManager.transform.localPosition = new Vector3(1083, -37, -253);
        livingUnStartInfoUIManager.Data = data;
        livingUnStartInfoUIManager.ShowTime = showRightTime;
    }

    /// <summary>
    /// 弹幕开启
    /// </summary>
    public override void BarrageOnClick()
    {
    }

    /// <summary>
    /// 弹幕关闭
    /// </summary>
    public override void BarrageOffClick()
    {
    }
    #endregion
    public void OnRateItemClick(ResolutionType value)
    {
        // The label is updated at once, then the rate button toggles, which closes the rate menu
        // when it is open, and the change is requested with IsRateChanging set until a success or
        // failure callback clears it.
        VideoWindowManager.Instance.CardBoardUIManager.ControlMenu.SetRateText(value);
        VideoWindowManager.Instance.CardBoardUIManager.OnRateButtonClick();
        VideoWindowManager.Instance.ChangeVideoResolution( value);
        VideoWindowManager.Instance.IsRateChanging = true;
    }
    public void OnDramaMenuCardClick(VideoContentDatasInDataModel data)
    {
        // Loads the chosen episode's content and passes the URL request as the follow-up step.
        VideoWindowManager.Instance.GetVideoContentData(data.PID, VideoWindowManager.Instance.GetVideoPlayUrl);
    }
    public void OnDramaVarietyMenuCardClick(VideoContentDatasInDataModel data)
    {
        VideoWindowManager.Instance.GetVideoContentData(data.PID, VideoWindowManager.Instance.GetVideoPlayUrl);
    }

    public override void RefreshUIState()
    {
        // Rebuilds the control bar from the player's current state, for example after the page is
        // shown again.
        var playTime = MediaPlayerManager.Instance.mediaPlayer.GetCurrentTime();
        var totalTime = MediaPlayerManager.Instance.mediaPlayer.GetTotalTime();
        var state = (MediaPlayerPlayState)MediaPlayerManager.Instance.GetPlayState();
        MGPLogger.LogInfo("RefreshUIState play state: " + state);
        switch (state)
        {
            case MediaPlayerPlayState.Playing:
                ControlMenu.ShowPause();
                OnPlayTimeChange(playTime, totalTime);
                break;
            case MediaPlayerPlayState.Paused:
                ControlMenu.ShowPlay();
                // Paused live sources take their time text and slider from the player source
                // directly, since OnPlayTimeChange only updates live display while playing.
                if (CheckoutIsLiving())
                {
                    ControlMenu.TotalTime.text = MediaPlayerManager.Instance.currentPlayerSource.GetSeekBarCurrentTime();
                    ControlMenu.CurrentTime.text = "";
                    ControlMenu.progress.value = MediaPlayerManager.Instance.currentPlayerSource.GetSeekBarSliderValue();
                }
                else
                {
                    OnPlayTimeChange(playTime, totalTime);
                }
                break;
            case MediaPlayerPlayState.Stopped:
                // A stop caused by reaching the end shows a full slider with current time equal to
                // total time; other stops change nothing here.
                if (MediaPlayerManager.Instance.IsPlayEnd())
                {
                    ControlMenu.ShowPause();
                    ControlMenu.progress.value = 1;
                    ControlMenu.CurrentTime.text = ControlMenu.TotalTime.text;
                }
                break;
        }
        // The loading indicator is hidden in every case once state is refreshed.
        ShowLoading(false);
    }
    public bool CheckoutIsLiving()
    {
        // Sources with no type and TV channel live streams count as live; every other source is
        // treated as on-demand.
        if (VideoSourceAdapter.currentVideo.sourceEnum == PlaySourceEnum.None
            || VideoSourceAdapter.currentVideo.sourceEnum == PlaySourceEnum.TVChannelLive)
        {
            return true;
        }
        return false;
    }

    public override void BarrageSwitch(bool on)
    {
    }

    public void ShowVideoPrepareImage(bool isShow)
    {
    }

    public override void PauseOnStop()
    {
        // The end-of-watch menu appears only when detail data is present and the video is not a
        // trial; the control bar is then hidden so the two do not overlap.
        if (WatchEndMenuCardbrodMenu.detailModel != null && !VideoWindowManager.Instance.isTrialVideo())
        {
            WatchEndMenuCardbrodMenu.Show();
            WatchEndMenuCardbrodMenu.SetData();

            if (ControlMenu.gameObject.activeSelf)
            {
                ControlMenu.gameObject.SetActive(false);
            }
        }
    }

    public override void HideIdleImage() { }
}
