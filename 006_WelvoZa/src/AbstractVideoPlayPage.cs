/*
 * Shared base for video playback pages. Init wires the control, resolution and info menus, the
 * lock and direction buttons, the barrage toggles and the slider callbacks; Release unhooks them
 * and hides the page. Playback commands go through VideoPlayerManager and MediaPlayerManager.
 * Content and URL data arrive through VideoWindowManager events that refill the info and
 * resolution menus. Submenus opened with ShowMenu lock the UI state and are tracked on a stack
 * that ClearStack empties, while the barrage preference lives in PlayerPrefs and is reapplied
 * whenever the barrage controls appear.
 */
using SolvaLin;
using System;
using System.Collections.Generic;
using System.Linq;
using WelvoZa;
using WelvoZa.NetWork;
using LANMETO.Engine;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using CyriNia;
using IxvoRa.Class;
using LorroLin;

public abstract class AbstractVideoPlayPage : MonoBehaviour, IVideoPlayPage
{
    /// <summary>
    /// PlayerPrefs key for the barrage choice. BarrageOnClick stores 1 and BarrageOffClick stores
    /// 0, and a missing key reads as 0, so the off-click state is the default.
    /// </summary>
    public const string BarrageKey = "BarrageKey";

    public GameObject LoadingAnimaton { get => _LoadingAnimaton; set => _LoadingAnimaton = value; }
    [SerializeField]
    private GameObject _LoadingAnimaton;
    public Text PlaySpeed { get => _PlaySpeed; set => _PlaySpeed = value; }
    [SerializeField]
    private Text _PlaySpeed;

    public Button BarrageOn, BarrageOff, BarrageLable;
    [SerializeField]
    protected ResolutionMenu resolutionMenu;
    [SerializeField]
    public ControlMenu controlMenu;
    [SerializeField]
    protected VideoInfoMenu videoInfoMenu;
    [SerializeField]
    protected IconItem lockViewButton;

    public GameObject videoPrepareImage;

    public CameraController cameraController;
    public Button direction;
    public const float ScreenUpOffset = 48f;
    public const float ScreenDownOffset = 68f;
    private BarrageSender barrageSender;
    /// <summary>
    /// Menus opened through ShowMenu, most recent on top. ClearStack pops and deactivates all of
    /// them.
    /// </summary>
    private Stack<GameObject> menuStack = new Stack<GameObject>();

    /// <summary>
    /// Must run before the page is used. It initializes the submenus, hooks the slider callbacks
    /// and buttons, and subscribes to notification, VideoWindowManager and media player events;
    /// Release undoes each of these.
    /// </summary>
    public virtual void Init()
    {
        resolutionMenu.Init();
        controlMenu.Init();
        // The control menu calls these back during a seek drag. Release sets all three to null
        // again.
        controlMenu.OnSliderDragAction = OnSliderDrag;
        controlMenu.OnSliderEndDragAction = OnSliderEndDrag;
        controlMenu.OnSliderStartDragAction = OnSliderStartDrag;
        InitButton();

        // The direction button's transform is handed to the camera controller to follow the camera
        // rotation. Clicking the button re-centers the view.
        cameraController.AddListenerCarmeraRotateTransform(direction.transform);
        direction.onClick.AddListener(new UnityAction(OnDirectionButtonClick));

        SingletonSuperMono<NotificationCenter>.Instance.AddObsever("change_screen_rotation", ChangeScreenOrientation);


        if (BarrageOn != null && BarrageOff != null && BarrageLable != null)
        {
            // The on and off buttons call the handlers of the UI manager that is current at Init
            // time, not this page's BarrageOnClick and BarrageOffClick directly.
            BarrageOn.onClick.AddListener(new UnityAction(VideoWindowManager.Instance.CurrentUIManager.BarrageOnClick));
            BarrageOff.onClick.AddListener(new UnityAction(VideoWindowManager.Instance.CurrentUIManager.BarrageOffClick));
            BarrageLable.onClick.AddListener(new UnityAction(BarrageLableClick));

        }
        // Only the 2D barrage mode restores the saved choice here. Replaying the matching click
        // handler sets button visibility and layer alpha from the stored 0 or 1.
        if (SingletonMono<BarrageManager>.Instance.barrageType == BarrageType.Barrage2D)
        {
            if (PlayerPrefs.GetInt(AbstractVideoPlayPage.BarrageKey) == 0)
            {
                BarrageOffClick();
            }
            else
            {
                BarrageOnClick();
            }
        }

        gameObject.SetActive(true);
        // From here on, content and play-URL updates from VideoWindowManager refresh this page's
        // menus.
        VideoWindowManager.Instance.OnGetVideoContent += RefreshVideoContentData;
        VideoWindowManager.Instance.OnGetVideoUrlInfo += RefreshVideoUrlInfoData;
        videoInfoMenu.Init();
        lockViewButton.button.onClick.AddListener(OnLockViewButtonClick);
        MediaPlayerManager.Instance.mediaPlayer.PlayVideoTimeChangeAction += OnPlayTimeChange;
    }

    /// <summary>
    /// Only one sender is open at a time: any existing one is dismissed first. The close callback
    /// clears the reference, so a later click or ShowMainMenu does not dismiss a sender that is
    /// already closed.
    /// </summary>
    private void BarrageLableClick()
    {
        if (barrageSender != null)
        {
            barrageSender.Dismiss();
        }
        barrageSender = BarrageSender.Show((barrage) =>
        {
            barrageSender = null;
        });
    }

    /// <summary>
    /// Mirror of Init. VideoWindowManager and NotificationCenter are null-checked so Release still
    /// completes when either singleton is null.
    /// </summary>
    public virtual void Release()
    {
        resolutionMenu.Release();
        controlMenu.Release();
        controlMenu.OnSliderDragAction = null;
        controlMenu.OnSliderEndDragAction = null;
        controlMenu.OnSliderStartDragAction = null;
        ReleaseButton();

        if (VideoWindowManager.Instance != null)
        {
            VideoWindowManager.Instance.OnGetVideoContent -= RefreshVideoContentData;
            VideoWindowManager.Instance.OnGetVideoUrlInfo -= RefreshVideoUrlInfoData;
        }

        gameObject.SetActive(false);
        // Hides the direction and lock buttons and the loading indicator, so none of them stays
        // visible when the page is shown again.
        HideMainMenu();
        LoadingAnimatonState(false);
        cameraController.RemoveListenerCarmeraRotateTransform(direction.transform);
        direction.onClick.RemoveListener(new UnityAction(OnDirectionButtonClick));
        videoInfoMenu.Release();
        lockViewButton.button.onClick.RemoveListener(OnLockViewButtonClick);
        if (VideoWindowManager.Instance != null && BarrageOn != null && BarrageOff != null)
        {

            BarrageOn.onClick.RemoveListener(new UnityAction(VideoWindowManager.Instance.CurrentUIManager.BarrageOnClick));
            BarrageOff.onClick.RemoveListener(new UnityAction(VideoWindowManager.Instance.CurrentUIManager.BarrageOffClick));
        }
        if (BarrageLable != null)
            BarrageLable.onClick.RemoveListener(new UnityAction(BarrageLableClick));

        MediaPlayerManager.Instance.mediaPlayer.PlayVideoTimeChangeAction -= OnPlayTimeChange;
        NotificationCenter sNotificationCenter = SingletonSuperMono<NotificationCenter>.Instance;
        if (sNotificationCenter != null)
        {
            sNotificationCenter.RemoveObsever("change_screen_rotation", ChangeScreenOrientation);
        }
    }

    /// <summary>
    /// Each control menu button is optional. Only the buttons that are present get a listener, and
    /// ReleaseButton removes the same set.
    /// </summary>
    protected virtual void InitButton()
    {
        if (controlMenu.Pause_Button != null)
        {
            controlMenu.Pause_Button.onClick.AddListener(new UnityAction(OnPauseButtonClick));
        }
        if (controlMenu.Play_Button != null)
        {
            controlMenu.Play_Button.onClick.AddListener(new UnityAction(OnPlayButtonClick));
        }
        if (controlMenu.Replay_Button != null)
        {
            controlMenu.Replay_Button.onClick.AddListener(new UnityAction(OnReplayButtonClick));
        }
        if (controlMenu.LikeItem != null)
        {
            controlMenu.LikeItem.button.onClick.AddListener(new UnityAction(OnLikeButtonClick));
        }
        if (controlMenu.Resolution_Button != null)
        {
            controlMenu.Resolution_Button.onClick.AddListener(new UnityAction(OnResolutionButtonClick));

        }

    }

    protected virtual void ReleaseButton()
    {
        if (controlMenu.Pause_Button != null)
        {
            controlMenu.Pause_Button.onClick.RemoveListener(new UnityAction(OnPauseButtonClick));
        }
        if (controlMenu.Play_Button != null)
        {
            controlMenu.Play_Button.onClick.RemoveListener(new UnityAction(OnPlayButtonClick));
        }
        if (controlMenu.Replay_Button != null)
        {
            controlMenu.Replay_Button.onClick.RemoveListener(new UnityAction(OnReplayButtonClick));
        }
        if (controlMenu.LikeItem != null)
        {
            controlMenu.LikeItem.button.onClick.RemoveListener(new UnityAction(OnLikeButtonClick));
        }
        if (controlMenu.Resolution_Button != null)
        {
            controlMenu.Resolution_Button.onClick.RemoveListener(new UnityAction(OnResolutionButtonClick));
        }

    }

    /// <summary>
    /// Runs through VideoWindowManager.OnGetVideoContent and passes the detail to both the info
    /// menu and the control menu.
    /// </summary>
    public virtual void RefreshVideoContentData(VideoDetailModel videoContent)
    {
        videoInfoMenu.RefreshInfo(videoContent);
        controlMenu.RefreshInfo(videoContent);
    }

    public virtual void RefreshVideoUrlInfoData(VideoPlayUrlModel urlInfo)
    {
        InitResolutionItem(urlInfo);
    }

    /// <summary>
    /// Opening the main controls closes any open barrage sender. The direction and lock icons
    /// appear only when the setting controller allows them.
    /// </summary>
    public virtual void ShowMainMenu()
    {
        if (barrageSender != null)
        {
            barrageSender.Dismiss();
        }
        if (VideoWindowManager.Instance.SettingController.IsShowDirectionIcon)
        {
            ShowDirectionIcon(true);
        }
    }

    public virtual void HideMainMenu()
    {
        ShowDirectionIcon(false);
    }

    public virtual void ShowDirectionIcon(bool isShow)
    {
        direction?.gameObject.SetActive(isShow);
        lockViewButton?.gameObject.SetActive(isShow);
    }

    /// <summary>
    /// Toggles the lock icon first, then passes its new selected state to the camera controller, so
    /// the icon and the gyro lock stay in step.
    /// </summary>
    private void OnLockViewButtonClick()
    {
        lockViewButton?.ChangeSelectState(!lockViewButton.IsSelected);
        cameraController.SwitchLockGyroControl(lockViewButton.IsSelected);
    }

    /// <summary>
    /// Plays only when the media player reports state 2, then swaps the control to the pause
    /// button. In any other state the click is only logged.
    /// </summary>
    public virtual void OnPlayButtonClick()
    {
        LorroLin.MGPLogger.LogInfo("GetPlayState : " + MediaPlayerManager.Instance.GetPlayState());
        if (MediaPlayerManager.Instance.GetPlayState() == 2)
        {
            Singleton<VideoPlayerManager>.Instance.Play();
            controlMenu.ShowPauseButton();
        }
    }

    /// <summary>
    /// Pauses only when the media player reports state 1, then swaps the control to the play
    /// button. In any other state the click is only logged.
    /// </summary>
    public virtual void OnPauseButtonClick()
    {
        LorroLin.MGPLogger.LogInfo("GetPlayState : " + MediaPlayerManager.Instance.GetPlayState());
        if (MediaPlayerManager.Instance.GetPlayState() == 1)
        {
            Singleton<VideoPlayerManager>.Instance.Pause();
            controlMenu.ShowPlayButton();
        }
    }

    /// <summary>
    /// Replays through the media player without a state check, then shows the pause button because
    /// playback restarts.
    /// </summary>
    public virtual void OnReplayButtonClick()
    {
        MediaPlayerManager.Instance.mediaPlayer.RePlay();
        controlMenu.ShowPauseButton();
    }


    public virtual void OnResolutionButtonClick()
    {
        ShowMenu(resolutionMenu);
    }

    /// <summary>
    /// When logged in, the branch is chosen from the like state before the flip. The count changes
    /// by one before the server call, e.g. 12 becomes 13 on a like or 11 on an unlike. The selected
    /// state is then flipped and copied to SettingController.IsLiked. When logged out, the user is
    /// sent to login instead.
    /// </summary>
    public virtual void OnLikeButtonClick()
    {
        //登录状态
        if (SingletonSuperMono<AccountManager>.Instance.IsLogin)
        {
            if (controlMenu.LikeItem.IsSelected)
            {

                controlMenu.SetLikeNumber(controlMenu.likeCount - 1);
                VideoWindowManager.Instance.CancelLike();
                LorroLin.MGPLogger.LogInfo("------like------ NormalVideoPlayPage - cancelLike");
                ksLogCancelLike();
            }
            else
            {
                controlMenu.SetLikeNumber(controlMenu.likeCount + 1);
                VideoWindowManager.Instance.GiveLike();
                LorroLin.MGPLogger.LogInfo("------like------ NormalVideoPlayPage - giveLike");
                ksLogAddLike();
            }
            controlMenu.LikeItem.ChangeSelectState(!controlMenu.LikeItem.IsSelected);
            VideoWindowManager.Instance.SettingController.IsLiked = controlMenu.LikeItem.IsSelected;
        }
        else
        {
            //未登录状态
            PushToLogin();
        }
    }


    /// <summary>
    /// Subscribes LoginCallback before leaving for the login view and pauses playback, so the
    /// return from the native view can resume it.
    /// </summary>
    protected void PushToLogin()
    {
        SingletonSuperMono<NotificationCenter>.Instance.AddObsever("native_view_return", LoginCallback);
        OnPauseButtonClick();
        MGVRRouter.PushToLogin();
    }

    /// <summary>
    /// One-shot handler: it unsubscribes itself on the first native_view_return message, then calls
    /// OnPlayButtonClick. That call resumes playback only if the play state is 2.
    /// </summary>
    protected void LoginCallback(AbstractNotificationMessage abstractMessage)
    {
        string name = abstractMessage.messageName;
        if (name == "native_view_return")
        {
            SingletonSuperMono<NotificationCenter>.Instance.RemoveObsever("native_view_return", LoginCallback);
            OnPlayButtonClick();
        }
    }

    /// <summary>
    /// The loading animation and the play speed text are shown and hidden together.
    /// </summary>
    public virtual void LoadingAnimatonState(bool active)
    {
        LoadingAnimaton?.SetActive(active);
        PlaySpeed?.gameObject.SetActive(active);
    }

    public void ShowVideoInfoMenu()
    {
        ShowMenu(videoInfoMenu);
    }

    /// <summary>
    /// Null menus are ignored. Otherwise the UI state is set to lock, the main icons are hidden,
    /// and the menu is shown and then pushed so ClearStack can close it later.
    /// </summary>
    public void ShowMenu(BaseMenu menu)
    {
        if (menu != null)
        {
            VideoWindowManager.Instance.ChangeVideoUIState(VideoUIStateEnum.@lock);
            HideMainMenu();
            menu.Show();
            PushStack(menu.gameObject);
        }
    }

    private void PushStack(GameObject menu)
    {
        this.menuStack.Push(menu);
    }

    /// <summary>
    /// Pops until the stack is empty. Entries destroyed since they were pushed compare equal to
    /// null in Unity and are skipped.
    /// </summary>
    public void ClearStack()
    {
        while (this.menuStack.Count > 0)
        {
            GameObject menuObj = menuStack.Pop();
            if (menuObj != null)
            {
                menuObj.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Hides the label and the on button, shows the off button, sets both the 3D and 2D barrage
    /// layers to alpha 0, and stores 1 under BarrageKey. The PlayerPrefs write happens even when a
    /// button is missing.
    /// </summary>
    public void BarrageOnClick()
    {
        if ((BarrageOn != null) && (BarrageOff != null) && (BarrageLable != null))
        {
            BarrageLable.gameObject.SetActive(false);
            BarrageOn.gameObject.SetActive(false);
            BarrageOff.gameObject.SetActive(true);
            SingletonMono<BarrageManager>.Instance.BarrageParent3D.alpha = 0f;
            SingletonMono<BarrageManager>.Instance.BarrageParent2D.alpha = 0f;
        }
        PlayerPrefs.SetInt(AbstractVideoPlayPage.BarrageKey, 1);
    }


    /// <summary>
    /// Shows the label and the on button and hides the off button. It restores alpha 1 only on the
    /// layer matching the current barrage type, then stores 0. Other barrage types leave alpha
    /// unchanged.
    /// </summary>
    public void BarrageOffClick()
    {
        if ((BarrageOn != null) && (BarrageOff != null) && (BarrageLable != null))
        {
            BarrageLable.gameObject.SetActive(true);
            BarrageOn.gameObject.SetActive(true);
            BarrageOff.gameObject.SetActive(false);
            switch (SingletonMono<BarrageManager>.Instance.barrageType)
            {
                case BarrageType.Barrage3D:
                    SingletonMono<BarrageManager>.Instance.BarrageParent3D.alpha = 1f;
                    break;
                case BarrageType.Barrage2D:
                    SingletonMono<BarrageManager>.Instance.BarrageParent2D.alpha = 1f;
                    break;
            }
        }
        PlayerPrefs.SetInt(AbstractVideoPlayPage.BarrageKey, 0);
    }

    /// <summary>
    /// Ignores the message when there is no VideoWindowManager. Otherwise the rotation is handled
    /// in a StaticCoroutine that waits for the end of the frame.
    /// </summary>
    public void ChangeScreenOrientation(AbstractNotificationMessage abstractNotificationMessage)
    {
        if (VideoWindowManager.Instance==null)
        {
            return;
        }
        if (abstractNotificationMessage.messageName == "change_screen_rotation")
        {
            ChangeScreenRotationMessage message = abstractNotificationMessage as ChangeScreenRotationMessage;
            StaticCoroutine.StartCoroutine(WaitChangeScreen(message.rotation));
        }
    }

    /// <summary>
    /// After the frame ends, rotations 0 to 3 ask the current UI manager to show the barrage
    /// controls; any other value does nothing. Case 0 stops early if the manager is null, and cases
    /// 1 to 3 skip the call the same way.
    /// </summary>
    private System.Collections.IEnumerator WaitChangeScreen(int rotation)
    {
        yield return new WaitForEndOfFrame();
        switch (rotation)
        {
            case 0:
                {
                    var sVideoWindowManager = VideoWindowManager.Instance;
                    if (sVideoWindowManager == null)
                        yield break;
                    sVideoWindowManager.CurrentUIManager.BarrageSwitch(true);
                }
                break;
            case 1:
            case 2:
            case 3:
                {
                    var sVideoWindowManager = VideoWindowManager.Instance;

                    sVideoWindowManager?.CurrentUIManager.BarrageSwitch(true);
                }
                break;
        }
    }

    /// <summary>
    /// The barrage controls are shown only when on is true, the current source is neither history
    /// nor MatchLive, and the SDK is not in VR mode. In that case the saved preference is reapplied
    /// through the click handlers, which then hide one of the on/off buttons. Otherwise all three
    /// controls are hidden.
    /// </summary>
    public void BarrageSwitch(bool on)
    {
        if (on && VideoSourceAdapter.currentVideo.sourceEnum != PlaySourceEnum.history &&
                VideoSourceAdapter.currentVideo.sourceEnum != PlaySourceEnum.MatchLive && !LanmetoManager.SDK.IsVRMode)
        {
            BarrageLable.gameObject.SetActive(true);
            BarrageOff.gameObject.SetActive(true);
            BarrageOn.gameObject.SetActive(true);
            if (PlayerPrefs.GetInt(AbstractVideoPlayPage.BarrageKey) == 0)
            {
                BarrageOffClick();
            }
            else
            {
                BarrageOnClick();
            }
        }
        else
        {
            BarrageLable.gameObject.SetActive(false);
            BarrageOff.gameObject.SetActive(false);
            BarrageOn.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Selects the menu item whose value equals the new rate, updates the control menu label, shows
    /// a success hint and clears IsRateChanging. If no item matches, nothing changes and the flag
    /// keeps its value.
    /// </summary>
    public void OnChangeVideoRateUrlSuccess(ResolutionType rateType)
    {
        RateSetItem videoResolutionItem = resolutionMenu.ResolutionItems.Find(a => a.Value == rateType);
        if (videoResolutionItem != null)
        {
            resolutionMenu.currentItem?.ChangeSelectState(false);
            resolutionMenu.currentItem = videoResolutionItem;
            resolutionMenu.currentItem.ChangeSelectState(true);
            controlMenu.SetResolution(Helper.GetResolutionName(resolutionMenu.currentItem.Value));
            HintManager.INSTANCE.ShowNormalHint("切换成功，高清VR视频尽在星海VR");
            VideoWindowManager.Instance.IsRateChanging = false;
        }
    }

    /// <summary>
    /// Shows a failure hint and clears IsRateChanging.
    /// </summary>
    public void OnChangeVideoRateFailed()
    {
        HintManager.INSTANCE.ShowNormalHint("切换失败,请重试");
        VideoWindowManager.Instance.IsRateChanging = false;
    }


    /// <summary>
    /// Grows the item pool to the number of media files but never shrinks it. Files are sorted by
    /// RateType in descending order, so the highest rate comes first. For example, a pool of 2 with
    /// 4 files adds 2 items; a later call with 3 files keeps 4 items and hides the last one.
    /// </summary>
    private void InitResolutionItem(VideoPlayUrlModel VideoUrlInfo)
    {
        resolutionMenu.mediaFiles = VideoUrlInfo.MediaFiles;
        List<RateSetItem> itemPools = resolutionMenu.ResolutionItems;

        if (itemPools.Count < resolutionMenu.mediaFiles.Count)
        {
            int num = resolutionMenu.mediaFiles.Count - itemPools.Count;
            for (int i = 0; i < num; i++)
            {
                itemPools.Add(resolutionMenu.InstantiateItem());
            }
        }

        var source = from t in resolutionMenu.mediaFiles
                     orderby t.RateType descending
                     select t;
        List<MediaFileModel> mediaFiles = source.ToList();

        for (int i = 0; i < itemPools.Count; i++)
        {
            RateSetItem item = itemPools[i];

            // Pool indices beyond the current file count are left over from earlier, longer lists
            // and are deactivated.
            if (i < resolutionMenu.mediaFiles.Count)
            {
                item.gameObject.SetActive(true);
                item.Value = (ResolutionType)mediaFiles[i].RateType;
                item.Name.text = Helper.GetResolutionName(item.Value);
                // The item matching VideoWindowManager's current resolution becomes currentItem
                // and is selected; every other item is deselected.
                if (VideoWindowManager.Instance.currentResolutionType == item.Value)
                {
                    resolutionMenu.currentItem = item;
                    item.ChangeSelectState(true);
                }
                else
                {
                    item.ChangeSelectState(false);
                }
                // Items are reused across calls, so old click handlers are cleared before the
                // handler bound to this item is added.
                item.button.onClick.RemoveAllListeners();
                item.button.onClick.AddListener(delegate
                {
                    // Clicking the already selected item does nothing, and without a network
                    // connection only a failure hint appears. Otherwise the handler shows a
                    // 3-second hint, starts playback, logs and requests the change, sets
                    // IsRateChanging and hides the UI. OnChangeVideoRateUrlSuccess and
                    // OnChangeVideoRateFailed later clear that flag.
                    if (resolutionMenu.currentItem != item)
                    {
                        if (!SingletonSuperMono<NetWorkManager>.Instance.IsNetConnect)
                        {
                            HintManager.INSTANCE.ShowNormalHint("切换失败,请重试");
                            return;
                        }
                        HintManager.INSTANCE.ShowNormalHint(string.Format("正在为您切换至<b><color=#22AAF7>{0}</color></b>,请稍后...", Helper.GetResolutionName(item.Value)), 3f);
                        MediaPlayerManager.Instance.Play();
                        this.ksLogRateChangeEvent(item.Value.ToString());
                        VideoWindowManager.Instance.ChangeVideoResolution(item.Value);
                        VideoWindowManager.Instance.IsRateChanging = true;
                        VideoWindowManager.Instance.ChangeVideoUIState(VideoUIStateEnum.hide);

                    }
                });
            }
            else
            {
                item.gameObject.SetActive(false);
            }
        }
        // The label is updated only if some item matched the current resolution in this call or an
        // earlier one.
        resolutionMenu.ResetControlMode();
        if (resolutionMenu.currentItem != null)
        {
            controlMenu.SetResolution(Helper.GetResolutionName(resolutionMenu.currentItem.Value));
        }
    }

    /// <summary>
    /// While dragging, the time bubble is shown and the hint layer becomes the first sibling, so it
    /// renders behind the rest of the UI. OnSliderEndDrag moves it back to last.
    /// </summary>
    protected virtual void OnSliderStartDrag()
    {
        controlMenu.SliderTime.SetActive(true);
        HintManager.INSTANCE.transform.SetAsFirstSibling();
    }

    /// <summary>
    /// The slider value is a 0 to 1 fraction of the total. For example, 0.25 with a totalTimeValue
    /// of 400 gives 100, which Helper.SwitchTime formats.
    /// </summary>
    protected virtual void OnSliderDrag()
    {
        controlMenu.SliderTimeText.text = Helper.SwitchTime(controlMenu.slider.value * controlMenu.totalTimeValue);
    }

    protected virtual void OnSliderEndDrag()
    {
        controlMenu.SliderTime.SetActive(false);
        HintManager.INSTANCE.transform.SetAsLastSibling();
    }

    /// <summary>
    /// Logs the angle reset before asking the camera controller to relocate the view.
    /// </summary>
    private void OnDirectionButtonClick()
    {
        this.ksLogAngleResetEvent();
        cameraController.Relocation();
    }

    /// <summary>
    /// Sets the time label to the total and the slider to 1, so the bar shows the end even if the
    /// last time update fell short.
    /// </summary>
    public virtual void OnVideoEnd(int info, string end)
    {
        LorroLin.MGPLogger.LogInfo("OnVideoEnd");
        LorroLin.MGPLogger.LogInfo("GetPlayState:" + MediaPlayerManager.Instance.mediaPlayer.GetPlayState());
        controlMenu.PlayTime.text = controlMenu.TotalTime.text;
        controlMenu.slider.value = 1f;
    }


    public void ShowVideoPrepareImage(bool isShow)
    {
        this.videoPrepareImage.gameObject.SetActive(isShow);
    }

    public abstract void RefreshUIState();

    /// <summary>
    /// Subscribed in Init to the media player's PlayVideoTimeChangeAction and removed in Release.
    /// </summary>
    public abstract void OnPlayTimeChange(float playTime, float totalTime);

    //切码率传参
    private void ksLogRateChangeEvent(string rateType)
    {
        // Sends an analytics event carrying the current page id, the program id and the rate name
        // as an extra field.
        SolvaLin.BraraTix.SendCustomEvent(new VideoRateChangeEvent()
        {
            @params = new VideoRateChangeEvent.EventParams()
            {
                location = VideoSourceAdapter.currentVideo.CurrentPlayerPageID(),
                programId = VideoSourceAdapter.currentVideo.contId,
                extra = new VideoRateChangeEvent.EventParams.EventExtra()
                {
                    rateType = rateType,
                }
            }
        });
    }

    /// <summary>
    /// Skips logging when there is no current video or no content id.
    /// </summary>
    protected void ksLogAngleResetEvent()
    {
        if (VideoSourceAdapter.currentVideo == null || VideoSourceAdapter.currentVideo.contId == null)
        {
            return;
        }
        SolvaLin.BraraTix.SendCustomEvent(new AngleViewResetEvent()
        {
            @params = new AngleViewResetEvent.EventParams()
            {
                location = VideoSourceAdapter.currentVideo.CurrentPlayerPageID(),
                programId = VideoSourceAdapter.currentVideo.contId
            }
        });
    }

    /// <summary>
    /// Like and unlike send separate favourite events with the same page and program fields.
    /// </summary>
    protected void ksLogAddLike()
    {
        SolvaLin.BraraTix.SendCustomEvent(new AddToFavouriteEvent()
        {
            @params = new AddToFavouriteEvent.EventParams()
            {
                location = VideoSourceAdapter.currentVideo.CurrentPlayerPageID(),
                programId = VideoSourceAdapter.currentVideo.contId
            }
        });
    }

    protected void ksLogCancelLike()
    {
        SolvaLin.BraraTix.SendCustomEvent(new DeleteToFavouriteEvent()
        {
            @params = new DeleteToFavouriteEvent.EventParams()
            {
                location = VideoSourceAdapter.currentVideo.CurrentPlayerPageID(),
                programId = VideoSourceAdapter.currentVideo.contId
            }
        });
    }

}
