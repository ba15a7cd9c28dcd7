/*
 * Runs the cardboard-mode playback overlay. Init connects the control-bar buttons, sub-menu
 * sliders, splash-manager events, media-player callbacks and a volume notification to handlers
 * here, and Release removes the same set, so Init must run before any handler can fire. Button
 * handlers pass requests to the player, the system volume and brightness router, or the splash
 * manager, then close whichever pop-up sub-menu is open; currentMenu and menuControlButton track
 * that menu. Player callbacks push play state and time back into ControlMenu. LockView switches a
 * lock mode in which Update keeps the TV and this UI following the gyro transform.
 */
using LANMETO.Engine;
using DG.Tweening;
using WelvoZa;
using IxvoRa.Class;
using LorroLin;
using IXTALORLogger = LorroLin.MGPLogger;
using MELMETIARouter = MGVRRouter;
using VideoSourceEnum = PlaySourceEnum;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Every sub-menu, UnlockButton and PopToast is assigned in the scene; Init and the handlers use
/// them without null checks.
/// </summary>
public class SplashCardBoardPage : MonoBehaviour
{
    /// <summary>
    /// 快进快退时的加载动画
    /// </summary>
    [SerializeField]
    private GameObject _LoadingAnimaton;
    public GameObject LoadingAnimaton {
        get
        {
            return _LoadingAnimaton;
        }
        set
        {
            _LoadingAnimaton = value;
        }
    }

    /// <summary>
    /// 快进快退时的显示文本
    /// </summary>
    [SerializeField]
    public Text _PlaySpeed;
    public Text PlaySpeed
    {
        get
        {
            return _PlaySpeed;
        }
        set
        {
            _PlaySpeed = value;
        }
    }

    /// <summary>
    /// Sends video detail, URL and resolution events, and receives UI-state and resolution
    /// requests; only LockView checks it for null.
    /// </summary>
    public SplashMovieLogicManager SplashManager;
        
    /// <summary>
    /// Last URL info given to RefreshVideoUrlInfoData.
    /// </summary>
    private WelvoZa.VideoPlayUrlModel currentPlayUrlModel;

    public CardBoardControlMenu ControlMenu;
    public CardBoardVoiceSetMenu VoiceSetMenu;
    public CardBoardRateSetMenu RateSetMenu;
    public CardBoardDramaMenu DramaMenu;
    public CardBoardDramaVarietyMenu DramaVarietyMenu;
    public CardboardScreenSetMenu ScreenSetMenu;
    public CardboardBrightnessSetMenu BrightnessSetMenu;
    public Button UnlockButton;
    public CardBoardToast PopToast;
    private bool isFirstEnter = true;

    public bool IsFirstEnter
    {
        get { return isFirstEnter; }
        set { isFirstEnter = value; }
    }

    /// <summary>
    /// The open pop-up sub-menu and the control-bar button that opened it; both are null when
    /// nothing is open, and they are always set or cleared together.
    /// </summary>
    private BaseMenu currentMenu;
    private ControlButtonItem menuControlButton;
    /// <summary>
    /// Both are created in Init with the gyro controller as source and set to null in Release;
    /// Update uses TvFollow only while the view is locked.
    /// </summary>
    private FollowTransform TvFollow;
    private FollowTransform UIFollow;
    private WelvoZa.VideoDetailModel videoDetailModel;

    public void Init()
    {
        ControlMenu.Init();
        VoiceSetMenu.Init();
        RateSetMenu.Init();
        DramaMenu.Init();
        DramaVarietyMenu.Init();
        ScreenSetMenu.Init();
        BrightnessSetMenu.Init();
        // Method groups are passed so the RemoveListener calls in Release compare equal to these
        // delegates.
        ControlMenu.BackButton.onClick.AddListener(OnBackButtonClick);
        ControlMenu.PlayButton.onClick.AddListener(OnPlayButtonClick);
        ControlMenu.PauseButton.onClick.AddListener(OnPauseButtonClick);
        ControlMenu.VoiceButton.button.onClick.AddListener(OnVoiceButtonClick);
        ControlMenu.RateButton.button.onClick.AddListener(OnRateButtonClick);
        ControlMenu.ScreenButton.button.onClick.AddListener(OnScreenButtonClick);
        ControlMenu.BrightnessButton.button.onClick.AddListener(OnBrightnessButtonClick);
        ControlMenu.progress.SliderEndAction += SliderEndAction;
        ControlMenu.LockButton.onClick.AddListener(OnLockViewButtonClick);

        VoiceSetMenu.AddButton.onClick.AddListener(OnAddVoiceButtonClick);
        VoiceSetMenu.ReduceButton.onClick.AddListener(OnReduceButtonClick);
        VoiceSetMenu.progress.SliderEndAction += SetVolume;
        // The voice icon on the control bar follows the voice menu's mute state directly, with no
        // handler in between.
        VoiceSetMenu.OnMuteStateChange += ControlMenu.SetVoiceIcon;
        BrightnessSetMenu.AddButton.onClick.AddListener(OnAddBrightnessButtonClick);
        BrightnessSetMenu.ReduceButton.onClick.AddListener(OnReduceBrightnessButtonClick);
        BrightnessSetMenu.progress.SliderEndAction += SetBrightness;
        UnlockButton.onClick.AddListener(OnUnlockViewButtonClick);
        // This is assigned, not added, so it replaces any earlier rate-item callback.
        RateSetMenu.OnRateItemCallBack = OnRateItemClick;
        SplashManager.OnGetVideoContent += RefreshVideoContentData;
        SplashManager.OnGetVideoUrlInfo += RefreshVideoUrlInfoData;
        SplashManager.OnChangeVideoResolutionSuccess += OnChangeVideoRateUrlSuccess;
        SplashManager.OnChangeVideoResolutionFailed += OnChangeVideoRateFailed;
        MediaPlayerManager.Instance.OnPlaybackStateDidChange += OnPlayerStateChangeCallback;
        MediaPlayerManager.Instance.mediaPlayer.PlayVideoTimeChangeAction += OnPlayTimeChange;
        MediaPlayerManager.Instance.OnPlaybackDidFinish += OnPlaybackFinished;
        // Volume changes posted under this message name reach OnVolumeChange.
        SingletonSuperMono<NotificationCenter>.Instance.AddObsever("Voice_Change_Message", OnVolumeChange);
        TvFollow = new FollowTransform();
        // TvFollow moves the player's TV scale transform and UIFollow moves this page, both
        // relative to the gyro controller transform.
        TvFollow.Init(LanmetoGyroCtrl.GyroCtrl.transform, MediaPlayerManager.Instance.tvScaleTransform);
        UIFollow = new FollowTransform();
        UIFollow.Init(LanmetoGyroCtrl.GyroCtrl.transform, transform);
    }

    /// <summary>
    /// Undoes each subscription made in Init. Afterwards the follow helpers are null, and Update
    /// dereferences TvFollow whenever lock mode is on.
    /// </summary>
    public void Release()
    {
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


        SplashManager.OnGetVideoContent -= RefreshVideoContentData;
        SplashManager.OnGetVideoUrlInfo -= RefreshVideoUrlInfoData;
        SplashManager.OnChangeVideoResolutionSuccess -= OnChangeVideoRateUrlSuccess;
        SplashManager.OnChangeVideoResolutionFailed -= OnChangeVideoRateFailed;
        MediaPlayerManager.Instance.OnPlaybackStateDidChange -= OnPlayerStateChangeCallback;
        MediaPlayerManager.Instance.mediaPlayer.PlayVideoTimeChangeAction -= OnPlayTimeChange;
        MediaPlayerManager.Instance.OnPlaybackDidFinish -= OnPlaybackFinished;
        SingletonSuperMono<NotificationCenter>.Instance.RemoveObsever("Voice_Change_Message", OnVolumeChange);
        TvFollow = null;
        UIFollow = null;
    }

    /// <summary>
    /// When playback finishes, lock mode is dropped; both arguments are ignored.
    /// </summary>
    private void OnPlaybackFinished(int a, string b)
    {
        LockView(false);
    }

    /// <summary>
    /// Each time the page is enabled, the splash manager is asked to show the video UI.
    /// </summary>
    private void OnEnable()
    {
        SplashManager.ChangeVideoUIState(VideoUIStateEnum.show);
    }

    private void OnDisable()
    {
        PopToast.Hide();
    }

    /// <summary>
    /// Removes the volume observer and sets the gaze and recenter buttons to match the SDK's VR
    /// mode.
    /// </summary>
    private void OnDestroy()
    {
        SingletonSuperMono<NotificationCenter>.Instance.RemoveObsever("Voice_Change_Message", OnVolumeChange);
        LANMETOGazeHelper.ShowGazeAndRecenterButton(LanmetoManager.SDK.IsVRMode);
    }

    public void RefreshVideoContentData(WelvoZa.VideoDetailModel videoContent)
    {
        videoDetailModel = videoContent;
    }

    /// <summary>
    /// Stores the URL info and rebuilds the rate menu's options from it, then selects and labels
    /// the splash manager's current resolution. RefreshRate runs first so that SetData picks from
    /// the new items.
    /// </summary>
    public void RefreshVideoUrlInfoData(VideoPlayUrlModel urlInfo)
    {
        currentPlayUrlModel = urlInfo;
        RateSetMenu.RefreshRate(urlInfo);
        RateSetMenu.SetData(SplashManager.currentResolutionType);
        ControlMenu.SetRateText(SplashManager.currentResolutionType);
    }

    public void OnLockViewButtonClick()
    {
        LockView(true);
    }

    public void OnUnlockViewButtonClick()
    {
        LockView(false);
    }

    /// <summary>
    /// Closes any open sub-menu, stores 1 under the VRmodeOpen preference, then asks the splash
    /// manager to enter VR.
    /// </summary>
    public void OnBackButtonClick()
    {
        HideCurrentPopMenu();
        UnityEngine.PlayerPrefs.SetInt("VRmodeOpen", 1);
        SplashManager.EnterVr();
    }

    public void OnPlayButtonClick()
    {
        IXTALORLogger.LogInfo("OnPlayButtonClick::::" + MediaPlayerManager.Instance.GetPlayState());
        // Play is issued only when the player reports state 2; the open sub-menu closes in every
        // case.
        if (MediaPlayerManager.Instance.GetPlayState() == 2)
        {
            VideoPlayerManager.Instance.Play();
            ControlMenu.ShowPause();
        }

        HideCurrentPopMenu();
    }

    public void OnPauseButtonClick()
    {
        IXTALORLogger.LogInfo("OnPauseButtonClick::::" + MediaPlayerManager.Instance.GetPlayState());
        // Pause is issued only when the player reports state 1; the open sub-menu closes in every
        // case.
        if (MediaPlayerManager.Instance.GetPlayState() == 1)
        {
            VideoPlayerManager.Instance.Pause();
            ControlMenu.ShowPlay();
        }

        HideCurrentPopMenu();
    }

    public void OnVoiceButtonClick()
    {
        OnControlButtonClick(ControlMenu.VoiceButton, VoiceSetMenu);
    }

    public void OnRateButtonClick()
    {
        OnControlButtonClick(ControlMenu.RateButton, RateSetMenu);
    }

    public void OnScreenButtonClick()
    {
        OnControlButtonClick(ControlMenu.ScreenButton, ScreenSetMenu);
    }

    public void OnBrightnessButtonClick()
    {
        OnControlButtonClick(ControlMenu.BrightnessButton, BrightnessSetMenu);
    }

    /// <summary>
    /// Flips the clicked button's selection, shows or hides its menu to match, then hides the
    /// previously open menu and deselects its button. Example: with Voice open, clicking Rate shows
    /// RateSetMenu, hides VoiceSetMenu and deselects Voice, leaving Rate as the current menu.
    /// Clicking Voice while Voice is open deselects and hides it twice over, and both tracking
    /// fields become null.
    /// </summary>
    private void OnControlButtonClick(ControlButtonItem button, BaseMenu menu)
    {
        button.ChangeSelectState(!button.IsSelected);
        menu.gameObject.SetActive(button.IsSelected);
        currentMenu?.gameObject.SetActive(false);
        menuControlButton?.ChangeSelectState(false);
        currentMenu = button.IsSelected ? menu : null;
        menuControlButton = button.IsSelected ? button : null;
    }

    /// <summary>
    /// Has no visible effect when nothing is open; both tracking fields end up null.
    /// </summary>
    public void HideCurrentPopMenu()
    {
        currentMenu?.gameObject.SetActive(false);
        menuControlButton?.ChangeSelectState(false);
        currentMenu = null;
        menuControlButton = null;
    }

    #region Voice
    /// <summary>
    /// Steps the system volume up, then reads the actual system volume back so the slider shows the
    /// real level rather than a guessed step.
    /// </summary>
    public void OnAddVoiceButtonClick()
    {
        MELMETIARouter.SetVolumeUp(false);
        VoiceSetMenu.SetProgress(MELMETIARouter.GetSystemVolume());
    }

    public void OnReduceButtonClick()
    {
        MELMETIARouter.SetVolumeDown(false);
        VoiceSetMenu.SetProgress(MELMETIARouter.GetSystemVolume());
    }

    /// <summary>
    /// Only VoiceCallbackMessage notifications move the voice slider; other message types are
    /// ignored.
    /// </summary>
    public void OnVolumeChange(AbstractNotificationMessage message)
    {
        if (message is VoiceCallbackMessage)
        {
            VoiceCallbackMessage currentMessage = message as VoiceCallbackMessage;
            VoiceSetMenu.SetProgress(currentMessage.volume);
        }
    }
    #endregion

    #region Brightness
    /// <summary>
    /// Steps brightness up, then reads the system brightness back into the slider.
    /// </summary>
    public void OnAddBrightnessButtonClick()
    {
        MELMETIARouter.SetBrightnessUp();
        BrightnessSetMenu.SetProgress(MELMETIARouter.GetSystemBrightness());
    }

    public void OnReduceBrightnessButtonClick()
    {
        MELMETIARouter.SetBrightnessDown();
        BrightnessSetMenu.SetProgress(MELMETIARouter.GetSystemBrightness());
    }

    /// <summary>
    /// Sets the brightness slider from the volume field of a VoiceCallbackMessage; other message
    /// types are ignored.
    /// </summary>
    public void OnBrightnessChange(AbstractNotificationMessage message)
    {
        if (message is VoiceCallbackMessage)
        {
            VoiceCallbackMessage currentMessage = message as VoiceCallbackMessage;
            BrightnessSetMenu.SetProgress(currentMessage.volume);
        }
    }
    #endregion

    #region Rate

    /// <summary>
    /// Finds the rate item matching the resolution that succeeded, moves the selection mark from
    /// the old item to it, and relabels the control bar. If no item matches, nothing changes.
    /// </summary>
    public void OnChangeVideoRateUrlSuccess(ResolutionType rateType)
    {
        var findRateItem = RateSetMenu.rateSetItems.Find(a => a.Value == rateType);
        if (findRateItem != null)
        {
            RateSetMenu.currentItem?.SetSelectState(false);
            RateSetMenu.currentItem = findRateItem;
            RateSetMenu.currentItem.SetSelectState(true);
            ControlMenu.SetRateText(RateSetMenu.currentItem.Value);
        }
    }

    /// <summary>
    /// On failure the selection returns to the splash manager's current resolution. The
    /// IsRateChanging flag set by OnRateItemClick is cleared whether or not a matching item is
    /// found.
    /// </summary>
    public void OnChangeVideoRateFailed()
    {
        var findRateItem = RateSetMenu.rateSetItems.Find(a => a.Value == SplashManager.currentResolutionType);
        if (findRateItem != null)
        {
            RateSetMenu.currentItem?.SetSelectState(false);
            RateSetMenu.currentItem = findRateItem;
            RateSetMenu.currentItem.SetSelectState(true);
            ControlMenu.SetRateText(RateSetMenu.currentItem.Value);
        }

        SplashManager.IsRateChanging = false;
    }
    #endregion

    /// <summary>
    /// Ignores the index and reads the state from the player again. Playing shows the pause button
    /// and Paused shows the play button; any other state leaves the bar unchanged.
    /// </summary>
    public void OnPlayerStateChangeCallback(int index)
    {
        MediaPlayerPlayState state = (MediaPlayerPlayState)MediaPlayerManager.Instance.GetPlayState();
        IXTALORLogger.LogInfo("OnPlayerStateChangeCallback play state: " + state);

        switch (state)
        {
            case MediaPlayerPlayState.Playing:
                ControlMenu.ShowPause();
                break;
            case MediaPlayerPlayState.Paused:
                ControlMenu.ShowPlay();
                break;
        }
    }

    /// <summary>
    /// URL sources get numeric times in both labels and a slider fraction; for example, playTime 30
    /// and totalTime 120 set the slider to 0.25. Other sources update only while Playing, take the
    /// label and slider value from the current player source, and leave the current-time label
    /// empty.
    /// </summary>
    public void OnPlayTimeChange(float playTime, float totalTime)
    {
        if (VideoSourceAdapter.currentVideo.sourceEnum == VideoSourceEnum.Url)
        {
            if (MediaPlayerManager.Instance.GetPlayState() != (int)MediaPlayerPlayState.Unknown)
            {
                ControlMenu.playTimeValue = playTime;
                ControlMenu.CurrentTime.text = Helper.SwitchTime(ControlMenu.playTimeValue);
                // The total label is rewritten only when the total changes.
                if (ControlMenu.totalTimeValue != totalTime)
                {
                    ControlMenu.totalTimeValue = totalTime;
                    ControlMenu.TotalTime.text = Helper.SwitchTime(totalTime);
                }

                // Skipped while the slider is held, so a drag in progress is not overwritten;
                // totalTime > 0 prevents division by zero.
                if (!ControlMenu.progress.IsPointDownEnter && totalTime > 0)
                {
                    ControlMenu.progress.value = playTime / totalTime;
                }
            }
        }
        else
        {
            if (MediaPlayerManager.Instance.GetPlayState() == (int)MediaPlayerPlayState.Playing)
            {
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
        UpdateLockView();
    }

    #region 锁定屏幕
    /// <summary>
    /// True while the picture is locked. Only LockView writes it, comparing against the old value
    /// first.
    /// </summary>
    private bool IsLockView;

    /// <summary>
    /// While locked, the TV follows the gyro fully and this UI follows only left-right, every
    /// frame. With C1 control set, the gaze and recenter buttons are hidden again each frame.
    /// </summary>
    private void UpdateLockView()
    {
        if (IsLockView)
        {
            TvFollow.Follow();
            UIFollow.FollowLeftRight();//开启锁定屏幕时，组件应该移动到全景tv位置处
            if (NoloC1Manager.Instance.IsSetC1Controll)
            {
                LANMETOGazeHelper.ShowGazeAndRecenterButton(false);
            }
        }
    }

    /// <summary>
    /// The collider setup runs on every call, even when the lock state is unchanged. With C1
    /// control, the unlock button gets a 100 by 100 collider, added if missing, that is enabled
    /// only while locked; otherwise any existing collider is disabled.
    /// </summary>
    public void LockView(bool isLock)
    {
        UnlockButton.gameObject.SetActive(isLock);
        if (NoloC1Manager.Instance.IsSetC1Controll)
        {
            if (UnlockButton.GetComponent<BoxCollider>() != null)
            {
                UnlockButton.GetComponent<BoxCollider>().size = new Vector3(100, 100f, 0);
                UnlockButton.GetComponent<BoxCollider>().enabled = isLock;
            }
            else
            {
                UnlockButton.gameObject.AddComponent<BoxCollider>();
                UnlockButton.GetComponent<BoxCollider>().size = new Vector3(100, 100f, 0);
                UnlockButton.GetComponent<BoxCollider>().enabled = isLock;
            }
        }
        else
        {
            if (UnlockButton.GetComponent<BoxCollider>() != null)
            {
                UnlockButton.GetComponent<BoxCollider>().enabled = false;
            }
        }


        // Side effects run only on a real transition, so repeated calls such as LockView(false)
        // from OnPlaybackFinished do not reset the followers or show the toast again.
        if (IsLockView != isLock)
        {
            IsLockView = isLock;
            if (!isLock)
            {
                // Unlocking resets both followers before the video UI is shown again.
                TvFollow.Reset();
                UIFollow.Reset();
                SplashManager?.ChangeVideoUIState(VideoUIStateEnum.show);
                if (NoloC1Manager.Instance.IsSetC1Controll)
                {
                    LANMETOGazeHelper.ShowGazeAndRecenterButton(false);
                }
            }
            else
            {
                SplashManager?.ChangeVideoUIState(VideoUIStateEnum.@lock);
                if (NoloC1Manager.Instance.IsSetC1Controll)
                {
                    // The 2-second toast text depends on whether C1 control is set.
                    PopToast.ShowToast("射线点击解锁按钮可取消画面锁定", 2f);
                }
                else
                {
                    PopToast.ShowToast("低头可取消画面锁定", 2f);
                }
            }
        }
    }

    #endregion




    /// <summary>
    /// Non-URL sources seek straight to the slider value; URL sources go through OnSeekCallBack,
    /// which may restart the player first. The open sub-menu closes either way.
    /// </summary>
    public void SliderEndAction(float value)
    {
        if (VideoSourceAdapter.currentVideo.sourceEnum != VideoSourceEnum.Url)
        {
            MediaPlayerManager.Instance.Seek(value);
        }
        else
        {
            OnSeekCallBack(value);
        }
        HideCurrentPopMenu();
    }

    /// <summary>
    /// A player in the Unknown state is replayed before the seek; after seeking, the splash
    /// manager's cell-view play action is triggered.
    /// </summary>
    private void OnSeekCallBack(float time)
    {
        //进度条滑动需要在拖动完毕松手后，平滑的显示时间进度
        IXTALORLogger.LogInfo("mediaPlayer current state: " + MediaPlayerManager.Instance.mediaPlayer.GetPlayState());
        if (MediaPlayerManager.Instance.GetPlayState() == (int)MediaPlayerPlayState.Unknown)
        {
            MediaPlayerManager.Instance.mediaPlayer.RePlay();
        }
        MediaPlayerManager.Instance.Seek(time);
        SplashManager.cellview.OnPlayButtonClick();
    }

    /// <summary>
    /// Outside panorama mode, this UI is swung left-right to the TV before the control bar appears.
    /// The open sub-menu is hidden, but the tracking fields keep their values, so its button stays
    /// selected.
    /// </summary>
    public void ShowMainMenu()
    {
        if (MediaPlayerManager.Instance.currentPlayMode.GetPlayMode() != PlayModeEnum.Panorama)
        {
            UIFollow.FollowLeftRight();//显示主菜单时，组件应该移动到全景tv位置处
        }
        ControlMenu.gameObject.SetActive(true);
        currentMenu?.gameObject.SetActive(false);
        DramaMenu.SetActiveState();
        DramaVarietyMenu.SetActiveState();
        LANMETOGazeHelper.ShowGazeAndRecenterButton(true);
    }

    /// <summary>
    /// Unlike ShowMainMenu, this clears both tracking fields and hides the two drama menus
    /// directly.
    /// </summary>
    public void HideMainMenu()
    {
        ControlMenu.gameObject.SetActive(false);
        currentMenu?.gameObject.SetActive(false);
        currentMenu = null;
        DramaMenu.gameObject.SetActive(false);
        DramaVarietyMenu.gameObject.SetActive(false);
        menuControlButton?.ChangeSelectState(false);
        menuControlButton = null;
        LANMETOGazeHelper.ShowGazeAndRecenterButton(false);
    }

    public bool IsPanorama()
    {
        return MediaPlayerManager.Instance.currentPlayMode.GetPlayMode() == PlayModeEnum.Panorama;
    }

    /// <summary>
    /// Receives the voice slider's end value and passes it to the router as the system volume.
    /// </summary>
    public void SetVolume(float value)
    {
        MELMETIARouter.SetSystemVolume(value);
    }

    /// <summary>
    /// Receives the brightness slider's end value and passes it to the router as the system
    /// brightness.
    /// </summary>
    public void SetBrightness(float value)
    {
        MELMETIARouter.SetSystemBrightness(value);
    }


    //自定义
    public void AddOnPlayTimeChangeListener()
    {
        // Each call adds one more subscription of OnPlayTimeChange to the player's time event.
        MediaPlayerManager.Instance.mediaPlayer.PlayVideoTimeChangeAction += OnPlayTimeChange;
    }

    /// <summary>
    /// Shows or hides the upper and lower mask objects on the control bar.
    /// </summary>
    public void LockControl(bool isLock)
    {
        ControlMenu.LockMaskUIUp.SetActive(isLock);
        ControlMenu.LockMaskUIDown.SetActive(isLock);
    }

    public void ShowLoading(bool isShow)
    {
        LoadingAnimatonState(isShow);
    }

    /// <summary>
    /// Switches the loading animation and the speed text together; the null-conditional calls skip
    /// whichever is null.
    /// </summary>
    public void LoadingAnimatonState(bool active)
    {
        IXTALORLogger.LogInfo("change load animation state to {0}",active);
        LoadingAnimaton?.SetActive(active);
        PlaySpeed?.gameObject.SetActive(active);
    }

    /// <summary>
    /// Public pass-through to RefreshVideoContentData, which Init also subscribes as an event
    /// handler.
    /// </summary>
    public void RefreshVideoContent(VideoDetailModel videoContent)
    {
        RefreshVideoContentData(videoContent);
    }

    /// <summary>
    /// Public pass-through to RefreshVideoUrlInfoData, which Init also subscribes as an event
    /// handler.
    /// </summary>
    public void RefreshVideoUrlInfo(VideoPlayUrlModel VideoUrlInfo)
    {
        RefreshVideoUrlInfoData(VideoUrlInfo);
    }



    /// <summary>
    /// Relabels the bar at once and toggles the rate menu through OnRateButtonClick, which closes
    /// it when it is the open menu. It then requests the resolution and marks a change as in
    /// progress; OnChangeVideoRateFailed clears that mark.
    /// </summary>
    public void OnRateItemClick(ResolutionType value)
    {
        ControlMenu.SetRateText(value);
        OnRateButtonClick();
        SplashManager.ChangeVideoResolution(value);
        SplashManager.IsRateChanging = true;
    }
    //End


}
