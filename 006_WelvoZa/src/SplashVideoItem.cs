/*
 * Drives one full-screen cell of a scroller that shows a lead video. SetData binds a content
 * record and the scene manager, wires the cell's buttons, notification observers and media-player
 * events, and builds the cover-image loader; that loader fits the picture to the screen and then
 * starts playback through a timer. Play, like, share, login and VR-mode actions go through the
 * MediaPlayerManager singleton and the stored SplashMovieLogicManager, and player callbacks keep
 * the play button, progress bar, control slider and loading spinner in step. Play state 1 is
 * handled as playing and 2 as paused. SetData must run before any handler fires, and OnDestroy
 * undoes its subscriptions and stops the player.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening.Plugins;
using EnhancedUI.EnhancedScroller;
using WelvoZa;
using WelvoZa.NetWork;
using IxvoRa.Class;
using MGPTimer = IxvoRa.Class.IXTALORTimer;
using SolvaLin;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

/// <summary>
/// A cell view for the enhanced scroller, so one instance can be handed new data through SetData
/// more than once; that is why SetData removes each handler before adding it.
/// </summary>
public class SplashVideoItem : EnhancedScrollerCellView
{
    public Text NameText; // 视频名   
    public BaseShareMenu ShareMenu; // 分享菜单
    public Slider progress;
    public SplashControlMenu ControlMenu; // 视频播放UI

    public IconItem LikeItem; // 点赞菜单
    public GameObject mantleUp; //上蒙版
    public GameObject mantleDown; // 下蒙版
    public GameObject loadingGameObject; //加载控件
    public GameObject idleIamgeIcon; //默认封面图片播放中图片
    public Button direction; // 球面回正按钮
    public Button Set_Button; // 分享按钮
    public Button Play_Button; // 播放按钮
    public Button WechatFriend_Button; // 微信朋友按钮
    public Button WechatPengyouquan_Button; // 微信朋友圈按钮
    public Button WeiBo_Button; // 微博按钮
    public Button QQ_Button; // QQ按钮
    public Button Qzone_Button; // QQ空间按钮
    public Button CardBoardButton; // 双镜切换按钮
    public RawImage idleRawImage;// 默认封面
    public RectTransform Top; //顶部菜单
    /// <summary>
    /// Set first thing in OnDestroy; the delayed play started from the cover-image callback and
    /// PlayVideo check it, so a cell torn down during the wait never starts a video.
    /// </summary>
    private bool _isDestroy;
    /// <summary>
    /// Holds the enumerator built by GetTexture in SetData so OnDestroy can pass it to
    /// StaticCoroutine.StopCoroutine.
    /// </summary>
    private IEnumerator _imageCoroutine;
    private ComponentDataModel _component; // 当前组件
    private SplashMovieLogicManager _splashMovieLogic; // 先导视频场景脚本
    /// <summary>
    /// Found in the scene by SetData rather than assigned in the inspector; recentring,
    /// rotate-transform registration and its removal in OnDestroy all use it, so it must be set
    /// before those run.
    /// </summary>
    private CameraController cameraController;
    
    //分享
    private const string shareVideoUrl =
        "http://m.videoshare.example/mgs/promotion/subject/vrLdPage/prd/index.html?";
    
    /// <summary>
    /// True after OnPauseButtonClick and false after OnPlayButtonClick, so it records whether the
    /// latest pause came through this cell's own pause path (double tap, share preparation, login
    /// or the agreement dialog).
    /// </summary>
    [HideInInspector] public bool initativePause; // 主动暂停
    
    /// <summary>
    /// Shifts layout once per instance, because Unity calls Start only once per component: with a
    /// notch the progress bar moves up 68 units; otherwise the top bar moves up 48 and the share
    /// menu down 68.
    /// </summary>
    private void Start()
    {
        if (MGVRRouter.HasNotchInScreen())
        {
            RectTransform rect = progress.GetComponent<RectTransform>();
            rect.anchoredPosition = new Vector2(rect.anchoredPosition.x, rect.anchoredPosition.y + 68);
            LorroLin.MGPLogger.LogInfo("progress anchoredPosition=" + rect.anchoredPosition);
        }
        else
        {
            Top.anchoredPosition = new Vector2(Top.anchoredPosition.x, Top.anchoredPosition.y+48);
            LorroLin.MGPLogger.LogInfo("Top anchoredPosition=" + Top.anchoredPosition);
            RectTransform shareMenuRect = ShareMenu.GetComponent<RectTransform>();
            shareMenuRect.anchoredPosition = new Vector2(shareMenuRect.anchoredPosition.x, shareMenuRect.anchoredPosition.y-68);
        }
    }

    /// <summary>
    /// Binds the cell to a content record and the scene manager. With a null component only the two
    /// fields are stored and nothing is wired, so the handlers that read the manager or camera
    /// would then find them unset.
    /// </summary>
    public void SetData(ComponentDataModel component, SplashMovieLogicManager splashMovieLogic)
    {
        _component = component;
        _splashMovieLogic = splashMovieLogic;
        if (_component != null)
        {
            NameText.text = _component.name;
            // Each onClick listener is removed before it is added, so a reused cell keeps one of
            // each.
            Set_Button.onClick.RemoveListener(ShowShareMenu);
            Set_Button.onClick.AddListener(ShowShareMenu);
            Play_Button.onClick.RemoveListener(OnPlayButtonClick);
            Play_Button.onClick.AddListener(OnPlayButtonClick);
            LikeItem.button.onClick.RemoveListener(OnLikeItemClick);
            LikeItem.button.onClick.AddListener(OnLikeItemClick);
            ShareMenu.WechatFriend_Button.onClick.RemoveListener(OnWechatFriendButtonClick);
            ShareMenu.WechatFriend_Button.onClick.AddListener(OnWechatFriendButtonClick);
            ShareMenu.WechatPengyouquan_Button.onClick.RemoveListener(OnWechatPengyouquanButtonClick);
            ShareMenu.WechatPengyouquan_Button.onClick.AddListener(OnWechatPengyouquanButtonClick);
            ShareMenu.WeiBo_Button.onClick.RemoveListener(OnWeiBoButtonClick);
            ShareMenu.WeiBo_Button.onClick.AddListener(OnWeiBoButtonClick);
            ShareMenu.QQ_Button.onClick.RemoveListener(OnQQButtonClick);
            ShareMenu.QQ_Button.onClick.AddListener(OnQQButtonClick);
            ShareMenu.Qzone_Button.onClick.RemoveListener(OnQzoneButtonClick);
            ShareMenu.Qzone_Button.onClick.AddListener(OnQzoneButtonClick);
            ShareMenu.CopyUrl_Button.onClick.RemoveListener(OnCopyUrlButtonClick);
            ShareMenu.CopyUrl_Button.onClick.AddListener(OnCopyUrlButtonClick);
            CardBoardButton.onClick.RemoveListener(OnCardBoardButtonClick);
            CardBoardButton.onClick.AddListener(OnCardBoardButtonClick);
            // Init runs before the manager and drag callbacks are assigned, so those assignments
            // are not overwritten by it.
            ControlMenu.Init();
            ControlMenu.splashManager = _splashMovieLogic;
            ControlMenu.OnSliderDragAction = OnSliderDrag;
            ControlMenu.OnSliderEndDragAction = OnSliderEndDrag;
            ControlMenu.OnSliderStartDragAction = OnSliderStartDrag;
            // The observers and the player and input handlers are removed before they are added,
            // so a reused cell holds one of each and OnDestroy removes them all.
            SingletonSuperMono<NotificationCenter>.Instance.RemoveObsever(
                "pause_player_show_agreement_dialog", ShowAgreementDialogCallback);
            SingletonSuperMono<NotificationCenter>.Instance.AddObsever(
                "pause_player_show_agreement_dialog", ShowAgreementDialogCallback);
            SingletonSuperMono<NotificationCenter>.Instance.RemoveObsever(
                "pause_player_before_share", SharePrepare);
            SingletonSuperMono<NotificationCenter>.Instance.AddObsever(
                "pause_player_before_share", SharePrepare);
            SingletonSuperMono<NotificationCenter>.Instance.RemoveObsever(
                "share_callback_result", OnShareCallback);
            SingletonSuperMono<NotificationCenter>.Instance.AddObsever(
                "share_callback_result", OnShareCallback);
            MediaPlayerManager.Instance.OnLoadStateDidChange -= ChangePlayLoadingState;
            MediaPlayerManager.Instance.OnLoadStateDidChange += ChangePlayLoadingState;
            MediaPlayerManager.Instance.mediaPlayer.PlayVideoTimeChangeAction -= OnVideoTimeChange;
            MediaPlayerManager.Instance.mediaPlayer.PlayVideoTimeChangeAction += OnVideoTimeChange;
            MediaPlayerManager.Instance.mediaPlayer.PlayVideoTimeChangeAction -= OnPlayTimeChange;
            MediaPlayerManager.Instance.mediaPlayer.PlayVideoTimeChangeAction += OnPlayTimeChange;
            // Assigned with = rather than +=, so this replaces whatever handler the player manager
            // held for loading state.
            MediaPlayerManager.Instance.OnLoadingState = ChangeLoadingState;
            MediaPlayerManager.Instance.OnPreparedToPlayDidChange -= OnVideoPrepared;
            MediaPlayerManager.Instance.OnPreparedToPlayDidChange += OnVideoPrepared;
            MediaPlayerManager.Instance.OnPlaybackStateDidChange -= OnPlayerStateChangeCallback;
            MediaPlayerManager.Instance.OnPlaybackStateDidChange += OnPlayerStateChangeCallback;
            SingletonSuperMono<InputAdaptor>.Instance.OnDoubleClick -= OnDoubleClickEmpty;
            SingletonSuperMono<InputAdaptor>.Instance.OnDoubleClick += OnDoubleClickEmpty;
            // The camera is looked up before the direction button is registered with it and camera
            // updates are opened; both later calls depend on this result.
            cameraController = FindObjectOfType<CameraController>();
            direction.onClick.RemoveListener(resetDirectionAction);
            direction.onClick.AddListener(resetDirectionAction);
            cameraController.AddListenerCarmeraRotateTransform(direction.transform);
            cameraController.OpenCameraUpdate();
            // Only builds the loader for the portrait cover picture; the texture callback inside
            // it is what hides the idle icon and schedules PlayVideo.
            _imageCoroutine = GetTexture(_component.pics.highResolutionV34);
        }
    }

    /// <summary>
    /// Handles the recentre button: sends the angle-reset analytics event first (skipped when no
    /// current video id), then asks the camera to return to its start orientation.
    /// </summary>
    private void resetDirectionAction()
    {
        LorroLin.MGPLogger.LogInfo("------resetAngle------ SplashVideoItem");
        ksLogAngleResetEvent();
        cameraController.Relocation();
    }

    /// <summary>
    /// Tears the cell down in a set order: the flag comes first so pending callbacks bail out, then
    /// observers, input handlers, the cover loader, camera and scroll hooks, and finally player
    /// events before stopping the player and clearing its mesh texture.
    /// </summary>
    private void OnDestroy()
    {
        _isDestroy = true;
        // The null-conditional calls tolerate the notification singleton already being gone, as
        // can happen during scene unload.
        SingletonSuperMono<NotificationCenter>.Instance?.RemoveObsever(
            "pause_player_show_agreement_dialog", ShowAgreementDialogCallback);
        SingletonSuperMono<NotificationCenter>.Instance?.RemoveObsever(
            "pause_player_before_share", SharePrepare);
        SingletonSuperMono<NotificationCenter>.Instance?.RemoveObsever(
            "share_callback_result", OnShareCallback);

        if (SingletonSuperMono<InputAdaptor>.Instance != null)
        {
            SingletonSuperMono<InputAdaptor>.Instance.OnDoubleClick -= OnDoubleClickEmpty;
            // Also drops HideShareMenu, which ShowShareMenu adds, in case the cell is destroyed
            // while the share menu is open.
            SingletonSuperMono<InputAdaptor>.Instance.OnClickEmptyEvent -= HideShareMenu;
        }

        if (_imageCoroutine != null)
        {
            StaticCoroutine.StopCoroutine(_imageCoroutine);
        }

        cameraController.RemoveListenerCarmeraRotateTransform(direction.transform);
        _splashMovieLogic.scrollRectHelper.BeginDragAction -= OpenVideoName;
        _splashMovieLogic.scrollRectHelper.EndDragAction -= HideVideoName;
        MediaPlayerManager.Instance.mediaPlayer.PlayVideoTimeChangeAction -= OnVideoTimeChange;
        MediaPlayerManager.Instance.mediaPlayer.PlayVideoTimeChangeAction -= OnPlayTimeChange;
        MediaPlayerManager.Instance.OnLoadingState -= ChangeLoadingState;
        MediaPlayerManager.Instance.OnPreparedToPlayDidChange -= OnVideoPrepared;
        MediaPlayerManager.Instance.OnPlaybackStateDidChange -= OnPlayerStateChangeCallback;
        MediaPlayerManager.Instance.OnLoadStateDidChange -= ChangePlayLoadingState;
        MediaPlayerManager.Instance.Stop();
        MediaPlayerManager.Instance.ClearMediaMeshTexture();
        MediaPlayerManager.Instance.OnFirstVideoFrameRendered -= i =>
        {
            HideVideoName();
        };
    }

    /// <summary>
    /// 隐藏主菜单
    /// </summary>
    private void HideMainMenu()
    {
        // Hides everything over the video, including the progress bar, control menu and name;
        // ShowMainMenu restores only the masks and share button, and ShowControlSlider decides the
        // rest later.
        _splashMovieLogic.ResetRaldavioGroupHide();
        mantleUp.SetActive(false);
        mantleDown.SetActive(false);
        progress.gameObject.SetActive(false);
        ControlMenu.gameObject.SetActive(false);
        NameText.gameObject.SetActive(false);
        Set_Button.gameObject.SetActive(false);
    }

    /// <summary>
    /// 展示主菜单
    /// </summary>
    private void ShowMainMenu()
    {
        _splashMovieLogic.ResetRaldavioGroupShow();
        mantleUp.SetActive(true);
        mantleDown.SetActive(true);
        Set_Button.gameObject.SetActive(true);
    }

    /// <summary>
    /// 显示分享菜单
    /// </summary>
    private void ShowShareMenu()
    {
        // Does nothing while the manager blocks clicks, and shows a toast instead when no content
        // detail has been loaded, because every share handler reads VideoContent.
        if (!_splashMovieLogic.canSplashClick)
        {
            return;
        }
        if (_splashMovieLogic.VideoContent == null)
        {
            SingletonSuperMono<NotificationCenter>.Instance.PostNotification(new PopToastTipsMessage("没有数据，无法分享", 4f));
            return;
        }
        HideMainMenu();
        ShareMenu.gameObject.SetActive(true);
        // Subscribes HideShareMenu to a tap on empty space and to a list item click, so either
        // closes the menu; HideShareMenu unsubscribes both, which keeps the pair balanced.
        SingletonSuperMono<InputAdaptor>.Instance.OnClickEmptyEvent += HideShareMenu;
        _splashMovieLogic.scrollRectHelper.ItemClick += HideShareMenu;
        // Locks the video UI state while the menu is open; HideShareMenu sets it back to show.
        _splashMovieLogic.ChangeVideoUIState(VideoUIStateEnum.@lock);
    }

    /// <summary>
    /// 隐藏分享菜单
    /// </summary>
    private void HideShareMenu()
    {
        ShowMainMenu();
        ShareMenu.gameObject.SetActive(false);
        SingletonSuperMono<InputAdaptor>.Instance.OnClickEmptyEvent -= HideShareMenu;
        _splashMovieLogic.scrollRectHelper.ItemClick -= HideShareMenu;
        _splashMovieLogic.ChangeVideoUIState(VideoUIStateEnum.show);
    }

    /// <summary>
    /// 播放按钮点击
    /// </summary>
    public void OnPlayButtonClick()
    {
        // Clears the manual-pause flag, starts the player and hides the play button;
        // OnPlayerStateChangeCallback also updates the button when the player reports its state.
        initativePause = false;
        LorroLin.MGPLogger.LogInfo("OnPlayButtonClick GetPlayState : "+ MediaPlayerManager.Instance.GetPlayState());
        MediaPlayerManager.Instance.Play();
        Play_Button.gameObject.SetActive(false);
        _splashMovieLogic.ChangeVideoUIState(VideoUIStateEnum.show);
    }

    /// <summary>
    /// 暂停按钮点击
    /// </summary>
    public void OnPauseButtonClick()
    {
        // Mirror of OnPlayButtonClick: sets the manual-pause flag, pauses and shows the play
        // button.
        initativePause = true;
        LorroLin.MGPLogger.LogInfo("GetPlayState : "+ MediaPlayerManager.Instance.GetPlayState());
        MediaPlayerManager.Instance.Pause();
        Play_Button.gameObject.SetActive(true);
        _splashMovieLogic.ChangeVideoUIState(VideoUIStateEnum.show);
    }

    /// <summary>
    ///  点赞按钮点击
    /// </summary>
    private void OnLikeItemClick()
    {
        // Logged-out users are sent to login instead; logged-in users with no current video id get
        // no action at all.
        if (SingletonSuperMono<AccountManager>.Instance.IsLogin)
        {
            if (VideoSourceAdapter.currentVideo == null || VideoSourceAdapter.currentVideo.contId == null)
            {
                return;
            }
            // The button's selected state decides the call: selected cancels the like, unselected
            // adds it, each followed by its analytics event.
            if (LikeItem.IsSelected)
            {
                _splashMovieLogic.CancelLike();
                LorroLin.MGPLogger.LogInfo("------like------ SplashVideoItem - cancelLike");
                ksLogCancelLike();
            }
            else
            {
                _splashMovieLogic.GiveLike();
                LorroLin.MGPLogger.LogInfo("------like------ SplashVideoItem - giveLike");
                ksLogAddLike();
            }

            // Flips the local state right after issuing the request without waiting for its
            // result, so the icon can differ from the server if the request fails.
            LikeItem.ChangeSelectState(!LikeItem.IsSelected);

        }
        else
        {
            PushToLogin();
        }
    }

    /// <summary>
    /// 视频时间改变
    /// </summary>
    /// <param name="playTime"></param>
    /// <param name="totalTime"></param>
    private void OnVideoTimeChange(float playTime,float totalTime)
    {
        // Guards the division: before the duration is known totalTime is 0 and the bar keeps its
        // value. With 30 of 120 seconds played the bar gets 0.25.
        if (totalTime > 0)
        {
            progress.value = playTime / totalTime;
        }
    }
    
   /// <summary>
    /// 主动查询点赞状态
    /// </summary>
    public void GetLikeState()
    {
        if (SingletonSuperMono<AccountManager>.Instance.IsLogin)
        {
            _splashMovieLogic.CheckGiveLikeState((has) => { LikeItem.ChangeSelectState(has);});
        }
    }
    
    /// <summary>
    /// 获取点赞数
    /// </summary>
    private void GetLikeCount()
    {
        _splashMovieLogic.GetGiveLikeCount((str) => { LikeItem.Name.text = str; });
    }

    /// <summary>
    /// 双击屏幕
    /// </summary>
    private void OnDoubleClickEmpty()
    {
        LorroLin.MGPLogger.LogInfo("OnDoubleClickEmpty : "+MediaPlayerManager.Instance.GetPlayState());
        if (MediaPlayerManager.Instance.GetPlayState() == 1)
        {
            OnPauseButtonClick();
        }

        else if (MediaPlayerManager.Instance.GetPlayState() == 2)
        {
            OnPlayButtonClick();
        }
    }

    /// <summary>
    /// 改变加载状态
    /// </summary>
    /// <param name="state"></param>
    public void ChangeLoadingState(bool state)
    {
        if (loadingGameObject != null)
        {
            loadingGameObject?.gameObject.SetActive(state);
        }
    }

    /// <summary>
    /// 隐藏视频名
    /// </summary>
    public void HideVideoName()
    {   
        NameText?.gameObject.SetActive(false);
    }

    /// <summary>
    /// 展示视频名
    /// </summary>
    public void OpenVideoName()
    {
        NameText?.gameObject.SetActive(true);
    }

    /// <summary>
    /// 播放视频
    /// </summary>
    private void PlayVideo()
    {
        if (Play_Button.gameObject.activeSelf)
        {
            Play_Button.gameObject.SetActive(false);
        }

        if (_isDestroy)
        {
            return;
        }

        LorroLin.MGPLogger.LogInfo("准备播放先导视频:"+_component.name);
        // Builds and saves a new current-video record for this content, marked as coming from the
        // lead-video source, before the content request; the next line reads the contId from that
        // record.
        VideoSourceAdapter.Create().SetContId(_component.pID).SetName(_component.name).SetAssetId(_component.assetID).SetSourceEnum(PlaySourceEnum.Splash).Save();
        // Requests the content detail for the saved id and passes GetVideoPlayUrl as the callback,
        // so fetching the play URL follows the detail load; the like state is queried right after.
        _splashMovieLogic.GetVideoContentData(VideoSourceAdapter.currentVideo.contId,_splashMovieLogic.GetVideoPlayUrl);
        GetLikeState();
    }

    /// <summary>
    /// 准备播放回调
    /// </summary>
    /// <param name="state"></param>
    private void OnVideoPrepared(int state=0)
    {
        HideVideoName();
        cameraController.Relocation();
        idleRawImage.gameObject.SetActive(false);
    }

    /// <summary>
    /// 微信朋友分享按钮被点击
    /// </summary>
    public void OnWechatFriendButtonClick()
    {
        SingletonSuperMono<ShareManager>.Instance.OnWechatFavouriteShare(
            _splashMovieLogic.VideoContent.Name,
            _splashMovieLogic.VideoContent.Detail, GetShareLinkUrl(), true,
            _splashMovieLogic.VideoContent.Pics?.lowResolutionV != null
                ? _splashMovieLogic.VideoContent.Pics?.lowResolutionV
                : _splashMovieLogic.VideoContent.Pics?.highResolutionV);
        ksLogShareEvent(SharePathEnum.WECHAT_FRIEND);
        HideShareMenu();
    }

    /// <summary>
    /// 微信朋友圈分享按钮被被点击
    /// </summary>
    public void OnWechatPengyouquanButtonClick()
    {
        SingletonSuperMono<ShareManager>.Instance.OnWechatMomentShare(
            _splashMovieLogic.VideoContent.Name,
            _splashMovieLogic.VideoContent.Detail, GetShareLinkUrl(), true,
            _splashMovieLogic.VideoContent.Pics?.lowResolutionV != null
                ? _splashMovieLogic.VideoContent.Pics?.lowResolutionV
                : _splashMovieLogic.VideoContent.Pics?.highResolutionV);
        ksLogShareEvent(SharePathEnum.MOMENTS);
        HideShareMenu();
    }

    /// <summary>
    /// 微博分享按钮被点击
    /// </summary>
    public void OnWeiBoButtonClick()
    {
        SingletonSuperMono<ShareManager>.Instance.OnSinaShare(
            _splashMovieLogic.VideoContent.Name,
            _splashMovieLogic.VideoContent.Detail,
            GetShareLinkUrl(), true,
            _splashMovieLogic.VideoContent.Pics?.lowResolutionV != null
                ? _splashMovieLogic.VideoContent.Pics?.lowResolutionV
                : _splashMovieLogic.VideoContent.Pics?.highResolutionV);
        ksLogShareEvent(SharePathEnum.SINA_WEIBO);
        HideShareMenu();
    }

    /// <summary>
    /// 腾讯分享按钮被点击
    /// </summary>
    public void OnQQButtonClick()
    {
        SingletonSuperMono<ShareManager>.Instance.OnQQShare(
            _splashMovieLogic.VideoContent.Name,
            _splashMovieLogic.VideoContent.Detail, GetShareLinkUrl(),
            true,
            _splashMovieLogic.VideoContent.Pics?.lowResolutionV != null
                ? _splashMovieLogic.VideoContent.Pics?.lowResolutionV
                : _splashMovieLogic.VideoContent.Pics?.highResolutionV);
        ksLogShareEvent(SharePathEnum.QQ);
        HideShareMenu();
    }


    /// <summary>
    /// 腾讯QZone分享按钮被点击
    /// </summary>
    public void OnQzoneButtonClick()
    {
        SingletonSuperMono<ShareManager>.Instance.OnQQZoneShare(
            _splashMovieLogic.VideoContent.Name,
            _splashMovieLogic.VideoContent.Detail, GetShareLinkUrl(),
            true,
            _splashMovieLogic.VideoContent.Pics?.lowResolutionV != null
                ? _splashMovieLogic.VideoContent.Pics?.lowResolutionV
                : _splashMovieLogic.VideoContent.Pics?.highResolutionV);
        ksLogShareEvent(SharePathEnum.QZONE);
        HideShareMenu();
    }

    /// <summary>
    /// 复制链接按钮点击
    /// </summary>
    public void OnCopyUrlButtonClick()
    {
        string copyText = GetShareLinkUrl();
        SingletonSuperMono<ShareManager>.Instance.OnLinkShare(copyText);
        Toast.Instance.ShowToast(LocalizationTextManager.GetInstance().Get("7"), 2f);
    }

    /// <summary>
    /// 获取分享链接
    /// </summary>
    /// <returns></returns>
    protected string GetShareLinkUrl()
    {
        VideoDetailModel data = _splashMovieLogic.VideoContent;
        LorroLin.MGPLogger.LogInfo("zzz GetShareLinkUrl " + shareVideoUrl +"contId=" + data.VideoContontPlayingData.PID+ "&type=" + (int)MediaPlayerManager.Instance.currentPlayerSource.GetSourceEnum());
        return shareVideoUrl + "contId=" + data.VideoContontPlayingData.PID+"&type="
               +(int)MediaPlayerManager.Instance.currentPlayerSource.GetSourceEnum();
    }

    /// <summary>
    /// 分享前准备
    /// </summary>
    /// <param name="abstractMessage"></param>
    private void SharePrepare(AbstractNotificationMessage abstractMessage)
    {
        ShareManager.Instance.PlayerStatuBeforeSharing = -1;
        if (MediaPlayerManager.Instance?.mediaPlayer != null)
        {
            int state = MediaPlayerManager.Instance.GetPlayState();
            ShareManager.Instance.PlayerStatuBeforeSharing = state;
            //将视频暂停
            if (state == 1)
            {
                LorroLin.MGPLogger.LogInfo("Sharing a screenshot is to stop playback");
                OnDoubleClickEmpty();
            }
        }
    }

    /// <summary>
    /// 分享回调
    /// </summary>
    /// <param name="message"></param>
    private void OnShareCallback(AbstractNotificationMessage message)
    {

        // Picks the toast from the result code: 1 success, 0 and -1 each a localized message, the
        // -1 one filling in the platform name twice. Any other code shows no toast but still
        // schedules the resume.
        if (message.messageName == "share_callback_result")
        {
            var shareCallbackMessage = message as ShareCallbackMessage;
            int isSuccess = int.Parse(shareCallbackMessage.isSuccess);
            string platformType = shareCallbackMessage.platformType;
            if (isSuccess == 1)
            {
                SingletonSuperMono<NotificationCenter>.Instance.PostNotification(new PopToastTipsMessage("分享成功",
                    3f), PostMessageType.Async);
            }
            else if (isSuccess == 0)
            {
                SingletonSuperMono<NotificationCenter>.Instance.PostNotification(new PopToastTipsMessage(LocalizationTextManager.GetInstance().Get("6"),
                    3f), PostMessageType.Async);
            }
            else if (isSuccess == -1)
            {
                SingletonSuperMono<NotificationCenter>.Instance.PostNotification(new PopToastTipsMessage(
                    string.Format(LocalizationTextManager.GetInstance().Get("5"),
                        LocalizationTextManager.GetInstance().Get(platformType),
                        LocalizationTextManager.GetInstance().Get(platformType)),
                    3f), PostMessageType.Async);
            }
            // Wait before resuming playback so the return from the share app does not flicker, as
            // the summary below notes.
            StartCoroutine(WaitShareBack());
            LorroLin.MGPLogger.LogInfo("ShareManager.Instance.PlayerStatuBeforeSharing:" +
                                        ShareManager.Instance.PlayerStatuBeforeSharing);
        }
    }

    /// <summary>
    /// 返回刷新播放，异步不然会闪屏
    /// </summary>
    /// <returns></returns>
    IEnumerator WaitShareBack()
    {
        yield return new WaitForSeconds(0.5f);

        // Only a clip that SharePrepare paused (it was playing, state 1) resumes; a clip paused by
        // the user stays paused.
        if (SingletonSuperMono<NetWorkManager>.Instance.IsNetConnect && ShareManager.Instance.PlayerStatuBeforeSharing == 1)
        {
            // The toggle plays only when the player is then in state 2; if it is playing again by
            // this time, this call pauses it instead.
            OnDoubleClickEmpty();
        }

        _splashMovieLogic.scrollRectHelper.ScrollRectItemClick();
    }

    /// <summary>
    /// 前往登录
    /// </summary>
    private void PushToLogin()
    {
        SingletonSuperMono<NotificationCenter>.Instance.AddObsever("native_view_return", LoginCallback);
        OnPauseButtonClick();
        _splashMovieLogic.isLoginState = true;
        MGVRRouter.PushToLogin();
    }

    /// <summary>
    /// 登录回调
    /// </summary>
    /// <param name="abstractMessage"></param>
    private void LoginCallback(AbstractNotificationMessage abstractMessage)
    { 
        // Removes its own observer so it fires once per login trip, then resumes playback only
        // when the network is connected, leaving the video paused otherwise.
        if (abstractMessage.messageName == "native_view_return")
        {
            _splashMovieLogic.isLoginState = false;
            SingletonSuperMono<NotificationCenter>.Instance.RemoveObsever("native_view_return", LoginCallback);
            if (SingletonSuperMono<NetWorkManager>.Instance.IsNetConnect)
            {
            OnPlayButtonClick();
            }
        }
    }

    /// <summary>
    /// 加载视频封面
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    private IEnumerator GetTexture(string path)
    {
        return RequestCenter.GetTexture(path, (texture) =>
            {
                if (texture == null)
                {
                    return;
                }
                // Crops the cover to the screen's shape through uvRect. Screen 1080x1920 gives
                // ratio 1.778; a 900x1200 cover gives 1.333, so scale is 1.333 and the rect is x
                // 0.125, width 0.75, cropping the sides. A 500x1000 cover gives scale 0.889, so y
                // 0.056, height 0.889, cropping top and bottom. Equal ratios leave uvRect as it
                // is.
                float ratio = (float) Screen.height / (float) Screen.width;
                float ratioTex = texture.height / (float) texture.width;
                float scale = ratio / ratioTex;
                idleRawImage.texture = texture;
                if (scale > 1)
                { 
                    idleRawImage.uvRect=new Rect((1-(1/scale))/2,0,1/scale,1);
                }
                else if (scale < 1)
                {
                    idleRawImage.uvRect=new Rect(0,(1-scale)/2,1,scale);
                }
                idleIamgeIcon.SetActive(false);
                MGPTimer timer=new MGPTimer(1, 1);
                // Playback waits for the timer callback; the destroy flag is checked again there
                // because the cell can be destroyed between load and fire.
                timer.AddAction(index =>
                {
                    if(!_isDestroy)PlayVideo();
                });
                timer.Start();

            },
            (error) => { LorroLin.MGPLogger.LogError(error); },
            true
            );
    }
    
    /// <summary>
    /// 埋点之球面回归埋点
    /// </summary>
    private void ksLogAngleResetEvent()
    {
        if (VideoSourceAdapter.currentVideo == null || VideoSourceAdapter.currentVideo.contId == null)
        {
            return;
        }
        SolvaLin.BraraTix.SendCustomEvent(new AngleViewResetEvent()
        {
            @params = new AngleViewResetEvent.EventParams()
            {
                location = GlobalConstant.PageID_Pilot, programId = VideoSourceAdapter.currentVideo.contId
            }
        });
    }

    /// <summary>
    /// 埋点之点赞
    /// </summary>
    private void ksLogAddLike()
    {
        if (VideoSourceAdapter.currentVideo == null || VideoSourceAdapter.currentVideo.contId == null)
        {
            return;
        }
        SolvaLin.BraraTix.SendCustomEvent(new AddToFavouriteEvent()
        {
            @params = new AddToFavouriteEvent.EventParams()
            {
                location = GlobalConstant.PageID_Pilot, programId = VideoSourceAdapter.currentVideo.contId
            }
        });
    }

    /// <summary>
    /// 埋点之取消点赞
    /// </summary>
    private void ksLogCancelLike()
    {
        if (VideoSourceAdapter.currentVideo == null || VideoSourceAdapter.currentVideo.contId == null)
        {
            return;
        }
        SolvaLin.BraraTix.SendCustomEvent(new DeleteToFavouriteEvent()
        {
            @params = new DeleteToFavouriteEvent.EventParams()
            {
                location = GlobalConstant.PageID_Pilot, programId = VideoSourceAdapter.currentVideo.contId
            }
        });

    }
    

    /// <summary>
    /// 埋点之分享
    /// </summary>
    /// <param name="sharePathEnum"></param>
    private void ksLogShareEvent(SharePathEnum sharePathEnum)
    {
        if (VideoSourceAdapter.currentVideo == null || VideoSourceAdapter.currentVideo.contId == null)
        {
            return;
        }
        LorroLin.MGPLogger.LogInfo("------share------ SplashVideoItem");
        SolvaLin.BraraTix.SendCustomEvent(new ShareClickEvent()
        {
            @params = new ShareClickEvent.EventParams
            {
                programId = VideoSourceAdapter.currentVideo.contId, SharePathEnum = sharePathEnum
            }
        });
    }

    /// <summary>
    /// 协议弹窗回调
    /// </summary>
    private void ShowAgreementDialogCallback(AbstractNotificationMessage message)
    {
        // Only for the agreement-dialog message. When isPlay is set and the player is paused
        // (state 2) it resumes, first clearing the like icon if the dialog was not accepted;
        // otherwise a playing clip is paused.
        if (message.messageName == "pause_player_show_agreement_dialog")
        {
            if (MediaPlayerManager.Instance?.mediaPlayer != null)
            {
                int state = MediaPlayerManager.Instance.GetPlayState();
                var showAgreementMessage = message as ShowAgreementCallbackMessage;
                if (showAgreementMessage.isPlay) // 启动播放
                {
                    if (MediaPlayerManager.Instance.GetPlayState() == 2)
                    {
                        if (!showAgreementMessage.isAgreeAction)
                        {
                            LikeItem.ChangeSelectState(false);
                        }
                       OnPlayButtonClick();
                    }
                }
                else // 暂停视频
                {
                    if (state == 1)
                    {
                        OnDoubleClickEmpty();
                    }
                }
            }
        }
    }

    /// <summary>
    /// 播放器加载状态改变回调
    /// </summary>
    private void ChangePlayLoadingState(int media)
    {
        int state = MediaPlayerManager.Instance.GetLoadState();
        LorroLin.MGPLogger.LogInfo("PlayLoadingState: "+state);
        if (state == (int) LoadState.Stalled)
        {
            MediaPlayerManager.Instance.ChangeVideoPlayState(VideoPlayStateEnum.loading);
            ChangeLoadingState(true);
        }
        else
        {
            MediaPlayerManager.Instance.ChangeVideoPlayState(VideoPlayStateEnum.playing);
            ChangeLoadingState(false);
        }
    }

    /// <summary>
    /// 展示菜单
    /// </summary>
    public void ShowMenu()
    {
        OpenVideoName();
        ShowControlSlider(true);
    }

    /// <summary>
    /// 隐藏菜单
    /// </summary>
    public void HideMenu()
    {
        HideVideoName();
        ShowControlSlider(false);
    }

    /// <summary>
    /// 滑块开始拖拽
    /// </summary>
    public void OnSliderStartDrag()
    {
        ControlMenu.SliderTime.SetActive(true);
    }

    /// <summary>
    /// 滑块拖拽中
    /// </summary>
    public void OnSliderDrag()
    {
        ControlMenu.SliderTimeText.text =
            Helper.SwitchTime(ControlMenu.ControlSlider.value * ControlMenu.totalTimeValue);
    }

    /// <summary>
    /// 滑块拖拽完成
    /// </summary>
    public void OnSliderEndDrag()
    {
        ControlMenu.SliderTime.SetActive(false);
    }

    /// <summary>
    /// 视频时间改变回调
    /// </summary>
    public void OnPlayTimeChange(float playTime, float totalTime)
    {
        if (MediaPlayerManager.Instance.GetPlayState() != 0)
        {
            ControlMenu.playTimeValue = playTime;
            ControlMenu.StartTime.text = Helper.SwitchTime(ControlMenu.playTimeValue);
            if (ControlMenu.totalTimeValue != totalTime)
            {
                ControlMenu.totalTimeValue = totalTime;
                ControlMenu.TotalTime.text = Helper.SwitchTime(totalTime);
            }

            if (!ControlMenu.ControlSlider.IsPointDownEnter && totalTime > 0)
            {
                ControlMenu.ControlSlider.value = playTime / totalTime;
            }
        }
    }

    /// <summary>
    /// VR双镜切换按钮被点击
    /// </summary>
    public void OnCardBoardButtonClick()
    {
        if (!_splashMovieLogic.canSplashClick)
        {
            return;
        }
        if (SingletonSuperMono<AccountManager>.Instance.IsLogin)
        {
            _splashMovieLogic.RaldavioMenuPanel.ClosePanelAndResetAnimation();
            MGCardBoardNative.ChangeToVRMode(ScreenOrientation.Portrait);
            _splashMovieLogic.ChangeVrMode(true);
        }
        else
        {
            PushToLogin();
        }
    }

    /// <summary>
    /// 展示滑块
    /// </summary>
    public void ShowControlSlider(bool isControl)
    {
        if (ShareMenu.gameObject.activeSelf)
        {
            ControlMenu.gameObject.SetActive(false);
            progress.gameObject.SetActive(false);
        }
        else
        {
            ControlMenu.gameObject.SetActive(isControl);
            progress.gameObject.SetActive(!isControl);
            HintManager.INSTANCE.SetHintGroupState(!isControl);
        }
    }

    /// <summary>
    /// 软解、硬解中的播放器状态改变回调
    /// </summary>
    /// <param name="index"></param>
    public void OnPlayerStateChangeCallback(int index)
    {
        MediaPlayerPlayState playerState = (MediaPlayerPlayState) MediaPlayerManager.Instance.GetPlayState();
        LorroLin.MGPLogger.LogInfo("OnPlayerStateChangeCallback play state: "+playerState);
        switch (playerState)
        {
            case MediaPlayerPlayState.Playing:
                Play_Button.gameObject.SetActive(false);
                break;
            case MediaPlayerPlayState.Paused:
                Play_Button.gameObject.SetActive(true);
                break;
            default:
                break;
        }
    }
}
