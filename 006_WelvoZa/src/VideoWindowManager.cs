/*
 * Drives the video playback screen: it picks the UI manager and camera setup for flat or VR
 * viewing, loads the content detail and then the play URL, decides whether the user may watch in
 * full, preview or must pay, and reacts to player, network, login, payment and share events. Data
 * flows from PrepareVideoData through GetVideoContentData (detail request) to GetVideoPlayUrl (URL
 * request) and AuthenticationPlayVideo, and ends in PlayVideo, which configures
 * VideoSourceAdapter.currentVideo and asks MediaPlayerManager to load it. Shared state lives in
 * VideoSourceAdapter.currentVideo, the cached VideoContent and VideoUrlInfo, and flags such as
 * IsResetVideoType and IsNeedShowRepay. Awake must build the state machine before Start runs
 * InitUI and InitData, and every subscription made in Start is removed in OnDestroy.
 */
using LANMETO.Engine;
using WelvoZa;
using WelvoZa.NetWork;
using DG.Tweening;
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.Purchasing;
using System.Linq;
using UnityEngine.UI;
using SolvaLin;
using LorroLin;
using IxvoRa.Method;
using IxvoRa.Class;
using IxvoRa.Json;
using ZalteRia;
using static LorroLin.MGPLogger;

/// <summary>
/// Scene component that owns one playback session; other code reaches it through Instance, and it
/// coordinates the three UI managers, the camera, the shared media player and the network requests
/// for the current video.
/// </summary>
public class VideoWindowManager : MonoBehaviour
{

    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so Instance is null before this component wakes and
    /// after it is destroyed.
    /// </summary>
    private static VideoWindowManager instance;
    public static VideoWindowManager Instance
    {
        get
        {
            return instance;
        }
    }

    /// <summary>
    /// Goods type sent with sale-price requests when the purchase is for a single program;
    /// GetSalePrice picks between this and the shell type.
    /// </summary>
    private string GoodsTypeProgram = "LORMERO_PROGRAM";
    /// <summary>
    /// Goods type used when the purchase is for a series: chosen when the source is TV on iPhone,
    /// or when EpsID is set on Android.
    /// </summary>
    private string GoodsTypeSHELL = "LORMERO_SHELL";

    /// <summary>
    /// Flat-screen canvas; ChangeUIMode activates it together with CanvasVertical when not in VR
    /// and disables both in VR.
    /// </summary>
    public Canvas CanvasHorizontal;
    public Canvas CanvasVertical;
    /// <summary>
    /// Canvas used in VR; OnNaturalSizeDidChange also reads its active state to choose between the
    /// space and standard play scale.
    /// </summary>
    public Canvas CanvasSpace;

    /// <summary>
    /// ++++++++++++++++++VideoController依赖的变量
    /// </summary>
    public Action<VideoPlayUrlModel> OnGetVideoUrlInfo;
    /// <summary>
    /// Raised from the detail callback with the new model before the play URL is requested.
    /// </summary>
    public Action<VideoDetailModel> OnGetVideoContent;
    /// <summary>
    /// Raised by OnChangeQualityFinish with the resolution that was pending in rateTypeTemp.
    /// </summary>
    public Action<ResolutionType> OnChangeVideoResolutionSuccess;
    /// <summary>
    /// Raised when the player reports a quality change failure, and also when
    /// ChangeVideoRateCoroutine finds no URL entry for the requested resolution.
    /// </summary>
    public Action OnChangeVideoResolutionFailed;
    public Action OnFailedGetVideoUrlInfo;
    public Action OnFailedGetVideoContent;
    /// <summary>
    /// Raised only for non-trial URLs, right after playback has been started.
    /// </summary>
    public Action OnPlayHistoryVideo;
    /// <summary>
    /// Last play URL model received; ChangeUIManager replays it into a newly selected UI manager
    /// and isTrialVideo reads it.
    /// </summary>
    public VideoPlayUrlModel VideoUrlInfo;
    /// <summary>
    /// Last content detail received; also gives PageSize for episode paging and the program type
    /// for CheckPlayerSource.
    /// </summary>
    public VideoDetailModel VideoContent;

    /// <summary>
    /// Match information for live sources, filled by OnGetMatchMgdbIdInfo either from the window
    /// parameters or from the living business request.
    /// </summary>
    public PendantProgramModel currentMgdbIdInfo;
    /// <summary>
    /// Handles of the running requests, kept so a new request can stop the previous one and its
    /// late callback cannot overwrite newer state.
    /// </summary>
    Coroutine videoPlayUrlCoroutine;
    Coroutine videoContentCoroutine;
    /// <summary>
    /// Content id of the last play URL request; ReTryGetVideoPlayUrl reuses it and GetVideoPlayUrl
    /// compares against it to decide IsResetVideoType.
    /// </summary>
    public string videoPlayUrlContId;
    /// <summary>
    /// Series id of the cached episode pages; when a new detail reports a different EpsAssetID the
    /// page cache is cleared.
    /// </summary>
    string videoContentepsAssetId;
    /// <summary>
    /// When true, PlayVideo lets the play mode come from the new URL info instead of keeping the
    /// user's manual picture setting.
    /// </summary>
    bool IsResetVideoType = false;

    /// <summary>
    /// Resource types passed to PaymentBusiness on Android, chosen with the same EpsID test as the
    /// goods type.
    /// </summary>
    const string ResourceTypeMovie = "POMS_PROGRAM_ID";
    const string ResourceTypeShell = "POMS_SHELL_ID";
    /// <summary>
    /// Raw JSON of the last successful sale-price response, handed to the native pay route; reset
    /// to null when the price request fails or returns no model.
    /// </summary>
    string _salePriceResponseJson;
    /// <summary>
    /// ++++++++++++++++++
    /// </summary>

    public NormalPlayUIManager NormalPlayUIManager;
    public LivePlayUIManager LivePlayUIManager;
    public CardBoardUIManager CardBoardUIManager;

    /// <summary>
    /// Built once in InitVideoUIStateMachineDic and shared with whichever UI manager is current, so
    /// all managers drive the same state.
    /// </summary>
    private VideoUIStateMachine UiStateMachine { get; set; }
    /// <summary>
    /// Exactly one of the three UI manager fields is current at a time; ChangeUIManager releases
    /// the previous one before switching.
    /// </summary>
    public AbstractUIManager CurrentUIManager;

    public CameraController CameraController;

    public VideoSettingController SettingController { get; set; }
    /// <summary>
    /// Set by other code while a resolution switch is in progress; ChangePlayLoadingState uses it
    /// for live sources to finish the switch when loading ends.
    /// </summary>
    public bool IsRateChanging { get; set; }
    public SpriteRenderer LormeroLogo;
    /// <summary>
    /// Logo sprites indexed by resolution rate type minus one; SetLormeroTip ignores indices
    /// outside this list.
    /// </summary>
    public List<Sprite> LogoTextures;

    public Material Skybox_keting;
    public Material Skybox_yingyuan;
    public Material Skybox_mainScene;
    public Material Skybox_black;
    /// <summary>
    /// Skybox applied for the current VR session, either the living-room or the cinema material
    /// chosen in InitUIManager.
    /// </summary>
    public Material CurrentSkybox;

    /// <summary>
    /// Mirror of the state machine's current state, updated only through ChangeVideoUIState so
    /// OnScreenChange can test for playEnd.
    /// </summary>
    private VideoUIStateEnum currentUIState = VideoUIStateEnum.hide;
    public bool watchEndShowShareMenu { get; set; }

    /// <summary>
    /// Maps each UI state enum to its state object; built once and handed to the state machine in
    /// InitData.
    /// </summary>
    Dictionary<VideoUIStateEnum, IState<VideoWindowManager>> videoUIStateDic;

    /// <summary>
    /// 监听wifi状态用
    /// </summary>
    private NetState EnterNetState;
    /// <summary>
    /// Flag of 0 or 1 that makes each network switch hint appear once: set to 1 after the first
    /// hint and back to 0 after the return hint.
    /// </summary>
    private int ChangeNetState = 0;
    public ResolutionType currentResolutionType;
    /// <summary>
    /// Resolution requested by ChangeVideoRateCoroutine; it becomes currentResolutionType only when
    /// the player reports the change finished.
    /// </summary>
    private ResolutionType rateTypeTemp;
    /// <summary>
    /// Reset to false in Awake; not otherwise written here.
    /// </summary>
    public bool inPlayendShowWatch = false;

    /// <summary>
    /// Millisecond timestamp taken in Awake; ksLogDetailPageLoadTimeEvent reports the time elapsed
    /// since it.
    /// </summary>
    private long startTimeInterval;

    /// <summary>
    /// Logo scale captured in Start, used as the base when OnNaturalSizeDidChange compensates for
    /// the video transform's scale.
    /// </summary>
    private Vector3 logoScale;

    /// <summary>
    /// The logo is visible only when both switches are true: LogoLiveSwitch is set in VR for
    /// non-live sources, LogoVideoTypeSwitch in near-eye mode.
    /// </summary>
    private bool LogoLiveSwitch;
    private bool LogoVideoTypeSwitch;

    private LivingBusiness livingBusiness;
    private RecommendBusiness recommendBusiness;
    private VideoPlayWindow window;
    /// <summary>
    /// Set when payment needed a login first; the next trial authentication clears it and reopens
    /// payment after a delay, and RefreshScreenRotation skips rotating while it is set.
    /// </summary>
    public bool IsNeedShowRepay;

    /// <summary>
    /// Position of the current splash video in VideoSourceAdapter.splashVideos; -1 means not yet
    /// located, and OnDestroy resets it.
    /// </summary>
    private int splashVideoIndex = -1;

    /// <summary>
    /// Runs before Start, so the state machine, business objects, settings controller and page
    /// cache all exist before InitUI and InitData use them.
    /// </summary>
    void Awake()
    {
        instance = this;
        // Start of the detail-page load time measurement.
        startTimeInterval = IxvoRa.Method.MethodUtils.GetTimeStampMiliseconds();
        InitVideoUIStateMachineDic();
        livingBusiness = IxvoRa.Class.Singleton<BusinessManager>.Instance.GetBusiness<LivingBusiness>(BusinessName.LivingBusiness);
        recommendBusiness = IxvoRa.Class.Singleton<BusinessManager>.Instance.GetBusiness<RecommendBusiness>(BusinessName.RecommendBusiness);

        SettingController = new VideoSettingController();
        // Gyro control starts unlocked for each playback session; OnDestroy unlocks it again on
        // the way out.
        CameraController.SwitchLockGyroControl(false);
        videoContontDatas = new Dictionary<int, List<VideoContentDatasInDataModel>>();
        inPlayendShowWatch = false;
    }

    // Use this for initialization
    void Start()
    {
        //初始化播放器SdK
        if (!MediaPlayerManager.Instance.IsInit)
        {
            //初始化播放源
            Dictionary<PlaySourceEnum, AbstractPlayerSource> dic = new Dictionary<PlaySourceEnum, AbstractPlayerSource>
            {
                { PlaySourceEnum.None, new NonePlayerSource() },
                { PlaySourceEnum.Movie, new MoviePlayerSource()},
                { PlaySourceEnum.TV, new TVPlayerSource()},
                { PlaySourceEnum.Local, new LocalPlayerSource()},
                { PlaySourceEnum.Live, new LivePlayerSource() },
                { PlaySourceEnum.LiveBackWatch, new LiveWatchBackPlayerSource() },
                { PlaySourceEnum.Online, new OnlinePlayerSource() },
                { PlaySourceEnum.Download, new DownloadPlayerSource() },
                { PlaySourceEnum.MatchNormal, new LivingMatchAndShowNormalPlayerSource() },
                { PlaySourceEnum.MatchLive, new LivingMatchAndShowLivePlayerSource() },
                { PlaySourceEnum.TVChannelNormal, new TVChannelNormalPlayerSource() },
                { PlaySourceEnum.TVChannelLive, new TVChannelLivePlayerSource() },
                { PlaySourceEnum.Trailer, new TrailerPlayerSource()},
                { PlaySourceEnum.Splash, new SplashPlayerSource()}
            };
            MediaPlayerManager.Instance.Init(dic);
            MediaPlayerManager.Instance.OnReceiveMetaData += IxvoRa.Class.Singleton<MediaPlayerManagerEvents>.Instance.OnReceiveMetaData;
            MediaPlayerManager.Instance.OnHandleSQMEvent += IxvoRa.Class.Singleton<MediaPlayerManagerEvents>.Instance.OnHandleSQMEvent;
        }
        // Each of these observers is removed in OnDestroy with the same name and handler, so a new
        // name added here needs a matching removal there.
        SingletonSuperMono<NotificationCenter>.Instance.AddObsever("login_status_changed", LoginCallBack);
        SingletonSuperMono<NotificationCenter>.Instance.AddObsever("pay_callback_message", PayCallBack);
        SingletonSuperMono<NotificationCenter>.Instance.AddObsever("change_moive_ui_direction", OnScreenChange);
        SingletonSuperMono<NotificationCenter>.Instance.AddObsever("share_callback_result", OnShareCallback);
        SingletonSuperMono<NotificationCenter>.Instance.AddObsever("pause_player_before_share", SharePrepare);
        SingletonSuperMono<NotificationCenter>.Instance.AddObsever("Changed_state_wifi_PBRequest", ChangeWifiState);
        SingletonSuperMono<NotificationCenter>.Instance.AddObsever("APPLICATION_ENTER_FOREGROUND", OnApplicationEnterForegroundCallBack);
        SingletonSuperMono<NotificationCenter>.Instance.AddObsever("native_view_return", OnBackToUnity);

        //播放源事件
        MediaPlayerManager.Instance.OnPlaybackDidFinish += OnVideoPlayEnd;
        MediaPlayerManager.Instance.OnLoadStateDidChange += ChangePlayLoadingState;
        MediaPlayerManager.Instance.OnFirstVideoFrameRendered += OnOnFirstVideoFrameRendered;
        MediaPlayerManager.Instance.OnChangeQualityFinish += OnChangeQualityFinish;
        MediaPlayerManager.Instance.OnChangeQualityFailed += OnChangeQualityFailed;
        MediaPlayerManager.Instance.OnNaturalSizeDidChange += OnNaturalSizeDidChange;
        MediaPlayerManager.Instance.OnPreparedToPlayDidChange += OnVideoPrepared;
        // Two handlers listen to the prepared event: this manager relocates the camera while
        // VideoPrepareHandler does its own work.
        MediaPlayerManager.Instance.OnPreparedToPlayDidChange += VideoPrepareHandler.OnVideoPrepared;

        // Captured before any size change so later compensation divides the original scale, not an
        // already adjusted one.
        logoScale = MediaPlayerManager.Instance.LormeroLogo.transform.localScale;
        MGCardBoardNative.OnExitVRmodeAction += OnNativeLANMETOCallBack;
        PaymentBusiness.Instance.onPayResult += MGVRAndroidRouter.PayResult;
        SettingController.IsShowVideoPrepareImage = true;
        // The VR flag is copied from the SDK at start, and InitUI then uses it to pick the
        // canvases and UI manager.
        SettingController.EnterVrMode = LanmetoManager.SDK.IsVRMode;

        CameraController.needTouch = true;

        MGVRRouter.SetLightStyleStatusBar();

        // The current window may not be a VideoPlayWindow, in which case window stays null and
        // PrepareVideoData falls back to requesting live match info.
        window = WindowManager.Instance.GetCurrentWindow()?.GetComponent<VideoPlayWindow>();

        // UI must be set up before InitData because the state machine and data callbacks call into
        // CurrentUIManager.
        InitUI();
        InitData();
    }

    /// <summary>
    /// Called when the native VR mode exits: switches back to flat UI, then either leaves the
    /// player (not entered from a movie while VR is still on) or just clears the MovieEnter flag.
    /// </summary>
    void OnNativeLANMETOCallBack()
    {
        ChangeUIMode(false);
        if (!SingletonSuperMono<MainScenceModeManager>.Instance.MovieEnter && LanmetoManager.SDK.IsVRMode)
        {
            OnNativeButtonBack();
        }
        else
        {
            SingletonSuperMono<MainScenceModeManager>.Instance.MovieEnter = false;
        }
    }

    /// <summary>
    /// Only leaves the screen when this session started in VR mode.
    /// </summary>
    public void OnNativeButtonBack()
    {
        if (SettingController.EnterVrMode)
        {
            Back();
        }
    }

    /// <summary>
    /// Order matters: the old manager is released, the new one initialised, then given the shared
    /// state machine and any data already loaded, so switching modes mid-playback shows the current
    /// video without new requests.
    /// </summary>
    public void ChangeUIManager(AbstractUIManager uimanager)
    {
        CurrentUIManager?.Release();
        CurrentUIManager = uimanager;
        CurrentUIManager.Init();
        CurrentUIManager.UIStateMachine = UiStateMachine;
        if (VideoUrlInfo != null)
        {
            CurrentUIManager.RefreshVideoUrlInfo(VideoUrlInfo);
        }
        if (VideoContent != null)
        {
            CurrentUIManager.RefreshVideoContent(VideoContent);
        }
        CurrentUIManager.RefreshUIState();
    }

    /// <summary>
    /// Switches between flat and VR presentation: canvases, player scale and TV size, the UI
    /// manager and the camera all follow isVR.
    /// </summary>
    public void ChangeUIMode(bool isVR)
    {
        LogInfo("ChangeUIMode " + isVR.ToString());
        CanvasHorizontal.gameObject.SetActive(!isVR);
        CanvasVertical.gameObject.SetActive(!isVR);
        CanvasSpace.gameObject.SetActive(isVR);

        MediaPlayerManager.Instance.SetPlayScale(isVR ? PlayScaleEnum.SPACE : PlayScaleEnum.STANDARD);
        MediaPlayerManager.Instance.SetTvSize(isVR ? Helper.CardboardTVSize : Vector3.one);

        Toast.Instance.Hide();
        InitUIManager(isVR);
        // Leaving VR with no network shows a blocking dialog; in VR no dialog is shown.
        if (!isVR && !SingletonSuperMono<NetWorkManager>.Instance.IsNetConnect)
        {
            SingletonSuperMono<DialogManager>.Instance.ShowDialogSingle("网络链接异常，请检查网络设置", null, "确定");
        }
        // Camera setup depends on the current play mode, so it is redone after the UI manager
        // changes.
        InitCamera(SettingController.GetCurrentPlayMode());
    }

    /// <summary>
    /// Starts the state machine hidden and kicks off the data requests; runs once from Start after
    /// InitUI.
    /// </summary>
    void InitData()
    {
        UiStateMachine.Init(this, videoUIStateDic, VideoUIStateEnum.hide);
        currentUIState = VideoUIStateEnum.hide;
        PrepareVideoData();
    }

    void InitUI()
    {
        ChangeUIMode(SettingController.EnterVrMode);
    }

    /// <summary>
    /// In VR one CardBoard manager serves every source and only the skybox and logo switch depend
    /// on the source; in flat mode live and live-replay sources get the live UI and everything else
    /// the normal UI.
    /// </summary>
    void InitUIManager(bool isvr)
    {
        if (isvr)
        {
            ChangeUIManager(CardBoardUIManager);

            VideoSource video = VideoSourceAdapter.currentVideo;
            // Live, replay, both TV channel kinds and trailers use the living-room skybox with the
            // logo suppressed; all other sources use the cinema skybox and allow the logo.
            if (video.sourceEnum == PlaySourceEnum.Live || video.sourceEnum == PlaySourceEnum.LiveBackWatch || video.sourceEnum == PlaySourceEnum.TVChannelLive || video.sourceEnum == PlaySourceEnum.TVChannelNormal || video.sourceEnum == PlaySourceEnum.Trailer)
            {
                RenderSettings.skybox = Skybox_keting;
                CurrentSkybox = Skybox_keting;
                LogoLiveSwitch = false;
            }
            else
            {
                RenderSettings.skybox = Skybox_yingyuan;
                CurrentSkybox = Skybox_yingyuan;
                LogoLiveSwitch = true;
            }
        }
        else
        {
            VideoSource video = VideoSourceAdapter.currentVideo;
            if ((video.sourceEnum == PlaySourceEnum.Live) || (video.sourceEnum==PlaySourceEnum.LiveBackWatch))
            {
                ChangeUIManager(LivePlayUIManager);
            }
            else
            {
                ChangeUIManager(NormalPlayUIManager);
            }
        }
    }

    /// <summary>
    /// Posts the screen rotation request matching VR, near-eye or the device orientation and tells
    /// the UI manager which layout to use; near-eye always uses the horizontal layout and recentres
    /// the camera.
    /// </summary>
    public void SetScreenType(PlayModeEnum mode)
    {
        if (LanmetoManager.SDK.IsVRMode)
        {
            SingletonSuperMono<NotificationCenter>.Instance.PostNotification(new ChangeScreenRotationMessage(2));
        }
        else
        {
            if (mode == PlayModeEnum.NearEye)
            {
                CurrentUIManager.ChangeScreenType(ScreenType.Horizontal);
                CameraController.Relocation();
                SingletonSuperMono<NotificationCenter>.Instance.PostNotification(new ChangeScreenRotationMessage(3));
            }
            else
            {
                if (SingletonSuperMono<ScreenChangeManager>.Instance.IsPortrait)
                {
                    SingletonSuperMono<NotificationCenter>.Instance.PostNotification(new ChangeScreenRotationMessage(1));
                    CurrentUIManager.ChangeScreenType(ScreenType.Vertical);
                }
                else
                {
                    SingletonSuperMono<NotificationCenter>.Instance.PostNotification(new ChangeScreenRotationMessage(2));
                    CurrentUIManager.ChangeScreenType(ScreenType.Horizontal);
                }
                // After the orientation-specific rotation message, a second message with value 0
                // is always posted for the non-near-eye case.
                SingletonSuperMono<NotificationCenter>.Instance.PostNotification(new ChangeScreenRotationMessage(0));
            }
        }
    }

    /// <summary>
    /// Handles an orientation change from native code or the debug keys; the layout always follows,
    /// but when playback has ended the UI is left as is so the end screen stays up.
    /// </summary>
    public void OnScreenChange(AbstractNotificationMessage message)
    {
        if (message is ChangeMoiveUIDirectionMessage)
        {
            ChangeMoiveUIDirectionMessage chageMoiveUImessage = message as ChangeMoiveUIDirectionMessage;
            CurrentUIManager.ChangeScreenType(chageMoiveUImessage.IsPortrait ? ScreenType.Vertical : ScreenType.Horizontal);
            MediaPlayerManager.Instance.GetPlayState();
            if (currentUIState != VideoUIStateEnum.playEnd)
            {
                CurrentUIManager.Hide();
                ChangeVideoUIState(VideoUIStateEnum.hide);
                // The play ratio is reset only after a short delay in WaitSetPlayRatio, giving the
                // rotation time to apply first.
                StartCoroutine(WaitSetPlayRatio());
                // Any open watch-end menu is reset and closed because it was built for the
                // previous orientation; the live page is checked only for live replay sources.
                NormalVideoPlayPage menu = CurrentUIManager?.CurrentPage as NormalVideoPlayPage;
                if (menu != null && menu.WatchEndMenu.gameObject.activeSelf)
                {
                    menu.WatchEndMenu.ResetTitle();
                    menu.WatchEndMenu.gameObject.SetActive(false);
                }

                if (VideoSourceAdapter.currentVideo.sourceEnum == PlaySourceEnum.LiveBackWatch)
                {
                    LivePlayPage menu2 = CurrentUIManager?.CurrentPage as LivePlayPage;
                    if (menu2 != null && menu2.WatchEndMenu.gameObject.activeSelf)
                    {
                        menu2.WatchEndMenu.ResetTitle();
                        menu2.WatchEndMenu.gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Waits 0.2 seconds, restores the default ratio, and recentres the camera unless gyro control
    /// is locked.
    /// </summary>
    IEnumerator WaitSetPlayRatio()
    {
        yield return new WaitForSeconds(0.2f);
        MediaPlayerManager.Instance.SetPlayRatio(PlayRatioEnum.Default);

        if (!CameraController.LockGyroControl)
        {
            CameraController.Relocation();
        }
    }

    /// <summary>
    /// Reloads the current content: the detail is fetched again and, through the callback, the play
    /// URL for the same id.
    /// </summary>
    public void ReloadPlaySource()
    {
        GetVideoContentData(VideoSourceAdapter.currentVideo.contId, index =>
        {
            GetVideoPlayUrl(index);
        });
    }

    public void ReplayAction()
    {
        StartCoroutine(Replay());
    }

    /// <summary>
    /// After a share finishes, shows the result hint and resumes playback if SharePrepare recorded
    /// that the player was playing.
    /// </summary>
    private void OnShareCallback(AbstractNotificationMessage message)
    {
        if (message.messageName == "share_callback_result")
        {
            ShareCallbackMessage shareMessage = message as ShareCallbackMessage;
            CurrentUIManager.ShowShareHint(shareMessage.isSuccess, shareMessage.platformType);
            if (SingletonSuperMono<ShareManager>.Instance.PlayerStatuBeforeSharing == VideoPlayStateEnum.playing.GetHashCode())
            {
                CurrentUIManager.OnPlayButtonClick();
            }
        }
    }

    /// <summary>
    /// Records the player state before sharing, with -1 meaning no player exists, and pauses if
    /// playing so the shared screenshot is taken on a still frame; OnShareCallback reads the saved
    /// value.
    /// </summary>
    private void SharePrepare(AbstractNotificationMessage abstractMessage)
    {
        SingletonSuperMono<ShareManager>.Instance.PlayerStatuBeforeSharing = -1;
        if (MediaPlayerManager.Instance?.mediaPlayer != null) {
            int currentVideoPlayState = MediaPlayerManager.Instance.GetPlayState();
            SingletonSuperMono<ShareManager>.Instance.PlayerStatuBeforeSharing = currentVideoPlayState;
            if (currentVideoPlayState == VideoPlayStateEnum.playing.GetHashCode()) {
                LogInfo("Sharing a screenshot is to stop playback");
                CurrentUIManager?.OnPauseButtonClick();
            }
        }
    }

    /// <summary>
    /// Undoes everything Start set up: restores the sleep timeout outside VR, removes all observers
    /// and player handlers, restores the main skybox and status bar, and clears Instance.
    /// </summary>
    void OnDestroy()
    {
        if (!LanmetoManager.SDK.IsVRMode)
        {
            Screen.sleepTimeout = SleepTimeout.SystemSetting;
        }
        SingletonSuperMono<NotificationCenter>.Instance?.RemoveObsever("change_moive_ui_direction", OnScreenChange);
        SingletonSuperMono<NotificationCenter>.Instance?.RemoveObsever("login_status_changed", LoginCallBack);
        SingletonSuperMono<NotificationCenter>.Instance?.RemoveObsever("pay_callback_message", PayCallBack);
        SingletonSuperMono<NotificationCenter>.Instance?.RemoveObsever("share_callback_result", OnShareCallback);
        SingletonSuperMono<NotificationCenter>.Instance?.RemoveObsever("Changed_state_wifi_PBRequest", ChangeWifiState);
        SingletonSuperMono<NotificationCenter>.Instance?.RemoveObsever("pause_player_before_share", SharePrepare);
        SingletonSuperMono<NotificationCenter>.Instance?.RemoveObsever("APPLICATION_ENTER_FOREGROUND", OnApplicationEnterForegroundCallBack);
        SingletonSuperMono<NotificationCenter>.Instance?.RemoveObsever("native_view_return", OnBackToUnity);

        MGCardBoardNative.OnExitVRmodeAction -= OnNativeLANMETOCallBack;

        // Index state is reset so the next session searches the splash list and episode list from
        // scratch.
        splashVideoIndex = -1;
        videosIndex = -1;

        RenderSettings.skybox = Skybox_mainScene;

        MGVRRouter.SetDarkStyleStatusBar();

        if (PaymentBusiness.Instance != null) { 
            PaymentBusiness.Instance.onPayResult -= MGVRAndroidRouter.PayResult;
        }
        CameraController.SwitchLockGyroControl(false);
        CameraController.needTouch = false;

        MediaPlayerManager.Instance.OnPlaybackDidFinish -= OnVideoPlayEnd;
        MediaPlayerManager.Instance.OnLoadStateDidChange -= ChangePlayLoadingState;
        MediaPlayerManager.Instance.OnFirstVideoFrameRendered -= OnOnFirstVideoFrameRendered;
        MediaPlayerManager.Instance.OnChangeQualityFinish -= OnChangeQualityFinish;
        MediaPlayerManager.Instance.OnChangeQualityFailed -= OnChangeQualityFailed;
        MediaPlayerManager.Instance.OnNaturalSizeDidChange -= OnNaturalSizeDidChange;
        MediaPlayerManager.Instance.OnPreparedToPlayDidChange -= OnVideoPrepared;
        MediaPlayerManager.Instance.OnPreparedToPlayDidChange -= VideoPrepareHandler.OnVideoPrepared;
        instance = null;
        // Clearing the asset id marks the shared current video as no longer loaded by this
        // session.
        VideoSourceAdapter.currentVideo.assetId = "";
    }

    /// <summary>
    /// Entry point for loading the current source: live and live replay first need match info
    /// (taken from the window parameter if the opener passed it, otherwise requested), other
    /// sources go straight to the detail request followed by the play URL request.
    /// </summary>
    private void PrepareVideoData()
    {
        Debug.LogError(VideoSourceAdapter.currentVideo.sourceEnum);
        if (VideoSourceAdapter.currentVideo.sourceEnum == PlaySourceEnum.Live || VideoSourceAdapter.currentVideo.sourceEnum == PlaySourceEnum.LiveBackWatch)
        {
            if (window?.param?.Get<PendantProgramModel>("LIVE_MATCH_INFO_KEY") == null)
            {
                GetMatchMgdbIdInfo();
            }
            else {
                OnGetMatchMgdbIdInfo(window.param.Get<PendantProgramModel>("LIVE_MATCH_INFO_KEY"));
            }
        }
        else
        {
            GetVideoContentData(VideoSourceAdapter.currentVideo.contId, index =>
            {
                GetVideoPlayUrl(index);
            });
        }
    }

    /// <summary>
    /// Cache of episode list pages keyed by 1-based page number; cleared when the series changes in
    /// the detail callback.
    /// </summary>
    Dictionary<int, List<VideoContentDatasInDataModel>> videoContontDatas;


    /// <summary>
    /// current video index ,not page index
    /// </summary>
    /// <param name="index"></param>
    /// <param name="getDataAction"></param>
    public void GetVideoContentData(int index,Action<VideoContentDatasInDataModel> getDataAction)
    {
        // index is the 1-based episode position. Example with PageSize 20: index 45 gives
        // dataIndex 5 and pageIndex 2 + 1 = 3, so item [4] of page 3; index 40 gives dataIndex 0
        // and pageIndex 2, then dataIndex becomes 20, so item [19] of page 2.
        int dataIndex = index % VideoContent.PageSize;
        int pageIndex = index / VideoContent.PageSize + (dataIndex > 0 ? 1 : 0);
        if (dataIndex == 0)
        {
            dataIndex = VideoContent.PageSize;
        }
        // A missing page is fetched once and cached; the callback runs only if the page has enough
        // items, so an index past the last episode silently does nothing.
        if (!videoContontDatas.ContainsKey(pageIndex))
        {
            MobileRequest.GetVideoDetailData($"{VideoSourceAdapter.currentVideo.contId}/{pageIndex}", (VideoDetailModel model) =>
            {
                if (model != null && model.VideoContontDatasInData != null)
                {
                    videoContontDatas.Add(pageIndex, model.VideoContontDatasInData);
                    if (videoContontDatas[pageIndex].Count >= dataIndex)
                    {
                        getDataAction.Invoke(videoContontDatas[pageIndex][dataIndex - 1]);
                    }
                }
            }, (error) =>
            {
                LogError(error);
            });
        }
        else
        {
            if (videoContontDatas[pageIndex].Count >= dataIndex)
            {
                getDataAction.Invoke(videoContontDatas[pageIndex][dataIndex - 1]);
            }
        }
    }


    /// <summary>
    /// Switches playback to a new source: stops the player, stores the source as current and
    /// restarts the same loading path as on entry; a null source is ignored.
    /// </summary>
    public void StartPlay(VideoSource source)
    {
        if (source == null)
        {
            return;
        }
        LogInfo("StartPlay:{0}", source.ToString());
        MediaPlayerManager.Instance.Stop();
        VideoSourceAdapter.SaveVideoSource(source);
        PrepareVideoData();
    }

    /// <summary>
    /// Starts the detail request for a content id and hands the continuation to the callback; an
    /// empty id is logged and dropped, and a running detail request is stopped first.
    /// </summary>
    public void GetVideoContentData(string contId,Action<string> GetVideoPlayUrlAction)
    {
        if (string.IsNullOrEmpty(contId))
        {
            LogError("GetVideoContentData failed cause contid is null");
            return;
        }
        if (videoContentCoroutine != null)
        {
            StopCoroutine(videoContentCoroutine);
        }
        // A new content resets the picture setting to automatic and forces the next PlayVideo to
        // take its play mode from the new URL info.
        SettingController.CurPictureSet = VideoPictureSet.Auto;
        IsResetVideoType = true;
        videoContentCoroutine = GetVideoContentDataCoroutine(contId, GetVideoPlayUrlAction);
    }

    /// <summary>
    /// Requests the play URL for a content id; it remembers the network type at this moment for
    /// later switch hints and shows a mobile data hint immediately if not on wifi.
    /// </summary>
    public void GetVideoPlayUrl(string contId)
    {
        EnterNetState = SingletonSuperMono<NetWorkManager>.Instance.CurrentNetState;
        ChangeNetState = 0;
        if (EnterNetState == NetState.localNet)
        {
            HintManager.INSTANCE.ShowContinuationTips("正在移动网络观看，请注意流量消耗");
        }
        // IsResetVideoType is true only when the id differs from the previous request, so
        // re-requesting the same id (retry after login or payment) keeps the user's picture mode.
        IsResetVideoType = videoPlayUrlContId != contId;
        videoPlayUrlContId = contId;
        if (videoPlayUrlCoroutine != null)
        {
            StopCoroutine(videoPlayUrlCoroutine);
        }
        videoPlayUrlCoroutine = GetVideoPlayUrlCoroutine(contId);
        GetLivingRecommendData(); //获取直播推荐数据
    }

    /// <summary>
    /// Re-requests the last play URL; nothing happens if no request has been made yet.
    /// </summary>
    public void ReTryGetVideoPlayUrl()
    {
        if (!string.IsNullOrEmpty(videoPlayUrlContId))
        {
            Debug.Log("zz retry to GetVideoPlayUrl");
            GetVideoPlayUrl(videoPlayUrlContId);
        }
    }

    public void ChangeVideoResolution(ResolutionType resolutionType)
    {
        ChangeVideoRateCoroutine(resolutionType);
    }

    /// <summary>
    /// Drives the state machine each frame; the A, B and Space keys simulate an orientation change
    /// and opening the watch-end menu.
    /// </summary>
    void Update()
    {
        if (UiStateMachine != null)
        {
            UiStateMachine.Breathe();
        }

        if (Input.GetKeyDown(KeyCode.A))
        {
            OnScreenChange(new ChangeMoiveUIDirectionMessage(true));
        }
        if (Input.GetKeyDown(KeyCode.B))
        {
            OnScreenChange(new ChangeMoiveUIDirectionMessage(false));
        }

        if (Input.GetKeyUp(KeyCode.Space))
        {
            // On the normal page the menu opens only when IsPlayPause is true and the method
            // returns; otherwise, in VR, the CardBoard watch-end menu is opened.
            if (this.CurrentUIManager.CurrentPage is NormalVideoPlayPage)
            {
                var p = ((NormalVideoPlayPage)this.CurrentUIManager.CurrentPage);
                if (p.WatchEndMenu.IsPlayPause())
                {
                    p.WatchEndMenu.Show();
                    p.WatchEndMenu.SetData();
                    return;
                }
            }
            if (this.CurrentUIManager as CardBoardUIManager)
            {
                CardBoardUIManager.WatchEndMenuCardbrodMenu.Show();
                CardBoardUIManager.WatchEndMenuCardbrodMenu.SetData();
            }
        }
    }

    /// <summary>
    /// Final step of loading: fixes the source type, configures the current video from the URL
    /// model, rebuilds the UI and camera for its play mode, and asks the player to analyse and
    /// autoplay it from the start.
    /// </summary>
    private void PlayVideo(VideoPlayUrlModel VideoUrlInfo)
    {
        LogInfo(VideoUrlInfo.UrlInfo.Url, "playName==" + VideoUrlInfo.Content.ContName);

        CheckPlayerSource();

        SettingController.SetPlayModeType(SettingController.GetPlayType(VideoUrlInfo));

        // The play mode from the new URL info is overridden by the user's current mode only when
        // the same content is replayed and the picture setting was changed by hand.
        if (!IsResetVideoType && SettingController.CurPictureSet != VideoPictureSet.Auto)
        {
            SettingController.CurPlayModeEnum = SettingController.GetCurrentPlayMode();
        }

        // Builder chain on the shared current video; it must complete before AnalizeVideo reads
        // these values.
        VideoSourceAdapter.currentVideo
            .SetMode(SettingController.CurPlayModeEnum)
            .SetPlayType(SettingController.CurPlayTypeEnum)
            .SetUrlInfos(VideoUrlInfo.UrlInfos)
            .SetM3U8Info(Singleton<GetPackageMasterM3u8Info>.Instance.GettPackageMasterM3u8Info(VideoUrlInfo.UrlInfos))
            .SetUrl(VideoUrlInfo.UrlInfo.Url)
            .SetDuration(ConversionUtils.ToInt(VideoUrlInfo.Content.Duration))
			.SetMediaSize(VideoUrlInfo.UrlInfo.MediaSize);
        LogInfo("LoadVideo Duration: " + ConversionUtils.ToInt(VideoUrlInfo.Content.Duration));
        InitUIManager(LanmetoManager.SDK.IsVRMode);
        SwitchLogoState();
        ChangeVideoUIState(VideoUIStateEnum.hide);
        InitCamera(VideoSourceAdapter.currentVideo.playModeEnum);
        CurrentUIManager.UIStateMachine = UiStateMachine;
        CurrentUIManager.ClearVideoTime();
        MediaPlayerManager.Instance.SetShouldAutoplay(true);
        MediaPlayerManager.Instance.AnalizeVideo();
        // Seek position is cleared so a new video starts from zero rather than where the previous
        // one stopped.
        MediaPlayerManager.Instance.currentPlayerSource.CurrenSeekTime = 0;
    }

    /// <summary>
    /// Takes seconds and stores milliseconds, e.g. 90 becomes 90000, then reloads the video so the
    /// seek applies.
    /// </summary>
    private void SetPrepareSeekTime(int currentTime)
    {
        VideoSourceAdapter.currentVideo.SetSeekTime(currentTime * 1000);
        MediaPlayerManager.Instance.AnalizeVideo();
    }

    /// <summary>
    /// Near-eye mode recentres (unless gyro is locked) and freezes camera updates, hides the
    /// direction icon and turns the logo switch on; other modes let the camera follow and show the
    /// icon.
    /// </summary>
    public void InitCamera(PlayModeEnum mode)
    {
        if (mode == PlayModeEnum.NearEye)
        {
            if (!CameraController.LockGyroControl)
            {
                CameraController.Relocation();
            }
            CameraController.CloseCameraUpdate();
            SettingController.IsShowDirectionIcon = false;
            CurrentUIManager.ShowDirectionIcon(false);
            LogoVideoTypeSwitch = true;
            CardBoardUIManager.ControlMenu.SetControlMode(true);
        }
        else
        {
            CameraController.OpenCameraUpdate();
            SettingController.IsShowDirectionIcon = true;
            CurrentUIManager.ShowDirectionIcon(true);
            LogoVideoTypeSwitch = false;
            CardBoardUIManager.ControlMenu.SetControlMode(false);
        }
        if(WindowManager.Instance.GetCurrentPageId() == PageID.VideoPlayWindow)
        {
            // While the payment dialog is open the screen rotation is left alone, and the method
            // returns before refreshing the logo.
            if (SingletonSuperMono<DialogManager>.Instance?.currentDialog?.name == "PaymentDialog(Clone)" )
            {
                return;
            }
            SetScreenType(mode);
        }
        SwitchLogoState();
    }
    
    //根据后端返回数据设置
    private void CheckPlayerSource()
    {
        // Splash, trailer and both TV channel sources keep their type; others are replaced by the
        // type the detail response reports, and keep their own type if the detail is missing or
        // reports another kind.
        if(VideoSourceAdapter.currentVideo.sourceEnum == PlaySourceEnum.Splash || VideoSourceAdapter.currentVideo.sourceEnum == PlaySourceEnum.Trailer || VideoSourceAdapter.currentVideo.sourceEnum == PlaySourceEnum.TVChannelLive || VideoSourceAdapter.currentVideo.sourceEnum == PlaySourceEnum.TVChannelNormal)
        {
            return;
        }
        PlaySourceEnum playerSource = VideoSourceAdapter.currentVideo.sourceEnum;
        switch (VideoContent?.VideoProgramV2Type)
        {
            case VideoProgramType.TV:
                playerSource = PlaySourceEnum.TV;
                break;
            case VideoProgramType.Movie:
                playerSource = PlaySourceEnum.Movie;
                break;
            case VideoProgramType.Live:
                playerSource = PlaySourceEnum.Live;
                break;
        }

        VideoSourceAdapter.currentVideo.SetSourceEnum(playerSource);
        // The live check runs when both start and end times are set, or the source is now Live, so
        // a program with times can become live or live replay.
        if ((VideoSourceAdapter.currentVideo.startTime != 0 && VideoSourceAdapter.currentVideo.endTime != 0) 
            || playerSource==PlaySourceEnum.Live)
        {
            JudgLiveType();
        }
    }

    /// <summary>
    /// 判断直播类型启播直播回看
    /// </summary>
    private void JudgLiveType()
    {
        // Compares the current time in milliseconds since the Unix epoch with the program end
        // time: once past the end the source becomes live replay and the live icon is turned off,
        // otherwise it stays live.
        PlaySourceEnum playerLivw;
        TimeSpan ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
        LogInfo($"current total time :{ts.TotalMilliseconds},video end time:{ VideoSourceAdapter.currentVideo.endTime}");
        if (ts.TotalMilliseconds > VideoSourceAdapter.currentVideo.endTime)
        {
            playerLivw = PlaySourceEnum.LiveBackWatch;
            LivePlayUIManager.RefreshLiveIcon(false);
        }
        else
        {
            playerLivw = PlaySourceEnum.Live;
            LivePlayUIManager.RefreshLiveIcon(true);
        }
        VideoSourceAdapter.currentVideo.SetSourceEnum(playerLivw);
        LogInfo("currentVideo.sourceEnum:" + VideoSourceAdapter.currentVideo.sourceEnum);
    }

    /// <summary>
    /// Builds the state table and machine only if missing, so calling it twice keeps the existing
    /// state.
    /// </summary>
    private void InitVideoUIStateMachineDic()
    {
        if (videoUIStateDic == null)
        {
            videoUIStateDic = new Dictionary<VideoUIStateEnum, IState<VideoWindowManager>>
        {
            {VideoUIStateEnum.show,new ShowVideoUIState() },
            {VideoUIStateEnum.hide,new HideVideoUIState() },
            {VideoUIStateEnum.@lock,new LockVideoUIState() },
            {VideoUIStateEnum.vip,new NeedVipUIState() },
            {VideoUIStateEnum.playEnd,new PlayEndVideoUIState() }
        };
        }
        if (UiStateMachine == null)
        {
            UiStateMachine = new VideoUIStateMachine();
        }
    }

    /// <summary>
    /// Always go through here to change state so currentUIState stays in step with the machine.
    /// </summary>
    public void ChangeVideoUIState(VideoUIStateEnum videoUIState)
    {
        UiStateMachine.ChangeState(videoUIState);
        currentUIState = videoUIState;
    }




    /// <summary>
    /// Requests the detail for a content id and stores the result in the current video; both the
    /// success and the failure paths still call CheckPlayerSource and then the continuation, so the
    /// play URL is requested even without a detail.
    /// </summary>
    Coroutine GetVideoContentDataCoroutine(string contentID, Action<string> GetVideoPlayUrlAction)
    {
        return MobileRequest.GetVideoDetailData(contentID, (VideoDetailModel model) =>
        {
            LogInfo("播放信息介绍：" + model.Name);
            VideoContent = model;
            // The episode page cache belongs to one series id, so it is emptied when the detail
            // reports another one.
            if(videoContentepsAssetId != VideoContent.EpsAssetID)
            {
                videoContontDatas.Clear();
                videoContentepsAssetId = VideoContent.EpsAssetID;
            }
            GetRecommend();
            // TV channel normal sources keep their own content id; others take the id of the item
            // the detail marks as playing.
            if (VideoSourceAdapter.currentVideo.sourceEnum != PlaySourceEnum.TVChannelNormal)
            {
                VideoSourceAdapter.currentVideo.SetContId(VideoContent.VideoContontPlayingData.PID);
            }
            VideoSourceAdapter.currentVideo.SetAssetId( VideoContent.AssetID);
            if (VideoSourceAdapter.currentVideo.sourceEnum != PlaySourceEnum.Live && VideoSourceAdapter.currentVideo.sourceEnum != PlaySourceEnum.LiveBackWatch)
            {
                VideoSourceAdapter.currentVideo.SetName(VideoContent.VideoContontPlayingData.Name);
            }
            VideoSourceAdapter.currentVideo.SetContentType(VideoContent.VideoType);
            VideoSourceAdapter.currentVideo.SetEpsAssetID(VideoContent.EpsAssetID);
            // For TV programs or multi-episode content, the episode index is the position in the
            // returned list whose id matches the playing item; it stays unchanged when nothing
            // matches.
            if (VideoContent.VideoProgramV2Type == VideoProgramType.TV || VideoContent.EpsCount > 1)
            {
                VideoSourceAdapter.currentVideo.SetMId(VideoContent.EpsID);
                if (VideoContent.VideoContontDatasInData != null)
                {
                    for (int i = 0; i < VideoContent.VideoContontDatasInData.Count; i++)
                    {
                        if (VideoContent.VideoContontDatasInData[i].PID == VideoContent.VideoContontPlayingData.PID)
                        {
                            VideoSourceAdapter.currentVideo.episode = i;
                            break;
                        }
                    }
                }
            }
            OnGetVideoContent?.Invoke(model);
            ksLogDetailPageLoadTimeEvent("0");
            CheckPlayerSource();
            GetVideoPlayUrlAction?.Invoke(contentID);
        }, (error) =>
        {
            // Result code for the load time event: the HTTP status when present, otherwise 1;
            // success reports 0.
            string result = "1";
            if(error.StatusCode!=0)
            {
                result = error.StatusCode.ToString();
            }
            LogError(error);
            OnFailedGetVideoContent?.Invoke();
            ksLogDetailPageLoadTimeEvent(result);
            CheckPlayerSource();
            GetVideoPlayUrlAction?.Invoke(contentID);
        });
    }


    /// <summary>
    /// Requests the play URL; an on-demand answer with a model, or a live answer with a model, goes
    /// to authentication, and every other answer shows the message as a toast and the idle image
    /// and raises the failure event.
    /// </summary>
    Coroutine GetVideoPlayUrlCoroutine(string contID)
    {
        return RequestCenter.GetPlayUrlData(contID, (VideoPlayUrlModel model, VideoPlayUrlResponseType type,string message) =>
        {
            if(type== VideoPlayUrlResponseType.onDemand)
            {
                if (model == null)
                {
                    LogError( "GetVideoUrlData response.data is null" );

                    SingletonSuperMono<NotificationCenter>.Instance.PostNotification(new PopToastTipsMessage(message, 3));
                    this.CardBoardUIManager.PopToast.ShowToast(message,2);
                    CurrentUIManager.ShowIdleImage();
                    OnFailedGetVideoUrlInfo?.Invoke();
                }
                else
                {
                    VideoUrlInfo = model;
                    AuthenticationPlayVideo(model);
                }
            }else if(type == VideoPlayUrlResponseType.Living && model != null)
            {
                // Live URL models are flagged here so isTrialVideo and the pay hint treat them as
                // live.
                model.isLive = true;
                VideoUrlInfo = model;
                AuthenticationPlayVideo(model);
            }
            else
            {
                LogInfo("GetVideoUrlData response is null" );
                // A missing message falls back to a fixed network error text for the posted toast;
                // the CardBoard toast gets the raw message.
                SingletonSuperMono<NotificationCenter>.Instance.PostNotification(new PopToastTipsMessage( message==null? "网络连接异常":message, 3));
                this.CardBoardUIManager.PopToast.ShowToast(message, 2);
                CurrentUIManager.ShowIdleImage();
                OnFailedGetVideoUrlInfo?.Invoke();
            }
        }, (error) =>
        {
            LogInfo(error);
            OnFailedGetVideoUrlInfo?.Invoke();
        });
    }

    /// <summary>
    /// Starts playback for an authorised or preview URL: sets the resolution and its logo (rate
    /// type 3 selects LogoTextures[2]), shows package tips outside VR, plays, then raises
    /// OnGetVideoUrlInfo.
    /// </summary>
    private void GetVideoUrlCallBack(VideoPlayUrlModel videoPlayUrlModel)
    {
        currentResolutionType = (ResolutionType)videoPlayUrlModel.UrlInfo.RateType;
        SetLormeroTip(videoPlayUrlModel.UrlInfo.RateType - 1);
        VideoSourceAdapter.currentVideo.SetResolutionType(currentResolutionType);
        if (!LanmetoManager.SDK.IsVRMode)
        {
            HintManager.INSTANCE.ShowConfigTips(videoPlayUrlModel.Content.PrdPackageId);
        }
        PlayVideo(videoPlayUrlModel);
        OnGetVideoUrlInfo?.Invoke(videoPlayUrlModel);
    }

    /// <summary>
    /// Fetches alternative live angles and replays for the current match window; non-live sources
    /// make no request.
    /// </summary>
    void GetLivingRecommendData()
    {
        if (VideoSourceAdapter.currentVideo.sourceEnum == PlaySourceEnum.Live ||
            VideoSourceAdapter.currentVideo.sourceEnum == PlaySourceEnum.LiveBackWatch)
        {
            livingBusiness.GetLivingRecommendData(OnGetLivingRecommendData, VideoSourceAdapter.currentVideo.mgdbId,
                 CommonUtils.ParseMilisecondsTimeStampToDateTime(VideoSourceAdapter.currentVideo.startTime),
                CommonUtils.ParseMilisecondsTimeStampToDateTime(VideoSourceAdapter.currentVideo.endTime));
        }
    }

    /// <summary>
    /// No URL yet counts as not trial; every live URL counts as trial, so live always passes
    /// through the purchase checks in AuthenticationPlayVideo.
    /// </summary>
    public bool isTrialVideo()
    {
        if (VideoUrlInfo == null) {
            return false;
        }
        if (VideoUrlInfo.isLive)
        {
            return true;
        }
        return VideoUrlInfo.UrlInfo.UrlType == "trial";
    }

    /// <summary>
    /// Decides how to handle a URL: full URLs play at once; trial URLs show a VIP or pay hint and,
    /// for on-demand content with a preview, play the preview.
    /// </summary>
    private void AuthenticationPlayVideo(VideoPlayUrlModel videoPlayUrlModel)
    {
        // Packages listed in PACKIDS_SINGLEORDER are sold one by one, so they get a price lookup
        // and pay hint instead of the membership hint.
        bool isSinglePlay = GlobalConstant.PACKIDS_SINGLEORDER.Contains(videoPlayUrlModel.Content.PrdPackageId);
        if (isTrialVideo())
        {
            // When a seek target is pending on the normal page, the preview is treated as used up:
            // the try-watch-over panel is shown and the player paused.
            if(this.needSeekTime>0 && this.CurrentUIManager.CurrentPage is NormalVideoPlayPage)
            {
                    ChangeVideoUIState(VideoUIStateEnum.hide);
                    NormalVideoPlayPage page = this.CurrentUIManager.CurrentPage as NormalVideoPlayPage;
                    page.tryWatchOver.SetPlayUrlModel(videoPlayUrlModel);
                    this.CurrentUIManager.HideCurrentHint();
                    page.tryWatchOver.ShowTryWatchOver();
                    MediaPlayerManager.Instance.Pause();
            }
            else
            {
                if (videoPlayUrlModel.isLive)
                {
                    if (isSinglePlay)
                    {
                        GetSalePrice();
                    }
                    else
                    {
                        CurrentNakedEyesUIManager().ShowVipHint(OnVipButtonClick);
                    }
                    OnGetVideoUrlInfo?.Invoke(videoPlayUrlModel);
                }
                else
                {
                    // Preview length arrives in seconds and is shown in whole minutes with
                    // truncation, e.g. 150 gives 2 and 59 gives 0; with 0 minutes nothing plays
                    // and only the URL event is raised.
                    int tryMinutes = Convert.ToInt32(videoPlayUrlModel.UrlInfo.TrySeeDuration) / 60;
                    if (isSinglePlay)
                    {
                        GetSalePrice();
                    }
                    else if (tryMinutes > 0)
                    {
                        CurrentNakedEyesUIManager().ShowTryTimeVipHint(tryMinutes, OnVipButtonClick);
                    }
                    else
                    {
                        CurrentNakedEyesUIManager().ShowVipHint(OnVipButtonClick);
                    }
                    if (tryMinutes > 0)
                    {
                        GetVideoUrlCallBack(videoPlayUrlModel);
                    }
                    else
                    {
                        OnGetVideoUrlInfo?.Invoke(videoPlayUrlModel);
                    }
                }
                // After a login that was started from IOSPay, payment is reopened once, with a
                // delay, the next time a trial URL arrives.
                if (IsNeedShowRepay)
                {
                    IsNeedShowRepay = false;
                    StartCoroutine(DelayLoginbackToPay());
                }
            }

        }
        else
        {
            GetVideoUrlCallBack(videoPlayUrlModel);
            CurrentUIManager.HideCurrentHint();
            OnPlayHistoryVideo?.Invoke();
        }
    }

    /// <summary>
    /// Hints go to the live or normal flat UI manager by source type, whatever manager is current.
    /// </summary>
    private AbstractUIManager CurrentNakedEyesUIManager()
    {
        VideoSource video = VideoSourceAdapter.currentVideo;
        bool isLive = video.sourceEnum == PlaySourceEnum.Live || video.sourceEnum == PlaySourceEnum.LiveBackWatch;
        if (isLive)
        {
            return LivePlayUIManager;
        }
        else
        {
            return NormalPlayUIManager;
        }
    }

    /// <summary>
    /// Opens the membership page through a coroutine so the rotation message can take effect first.
    /// </summary>
    public void OnVipButtonClick()
    {
        StartCoroutine(GotoMembershipWindowWait());
    }

    /// <summary>
    /// 监听wifi状态
    /// </summary>
    /// <param name="handler"></param>
    public void ChangeWifiState(AbstractNotificationMessage handler)
    {
        if(handler.messageName == "Changed_state_wifi_PBRequest")
        {
            WiFiChangedMessage message = handler as WiFiChangedMessage;
            if (message.value == 0)
            {
                if(MediaPlayerManager.Instance.GetPlayState()!= VideoPlayStateEnum.unknown.GetHashCode())
                {
                    ChangeVideoUIState(VideoUIStateEnum.hide);
                }
                CardBoardUIManager.HideCurrentPopMenu();
                NormalPlayUIManager.LockControl(true);
                LivePlayUIManager.LockControl(true);
                CardBoardUIManager.LockControl(true);
            }
            else
            {
                NormalPlayUIManager.LockControl(false);
                LivePlayUIManager.LockControl(false);
                CardBoardUIManager.LockControl(false);
                switch (EnterNetState)
                {
                    // Switch hints are shown only when playback was started on wifi, and the
                    // ChangeNetState flag keeps them alternating: a leaving hint for value 2 then
                    // a return hint for value 1.
                    case NetState.wifi:
                        if (message.value == 2 && ChangeNetState == 0)
                        {
                            HintManager.INSTANCE.ShowNormalHint("正在移动网络观看，请注意流量消耗");
                            ChangeNetState = 1;
                        }
                        else if (message.value == 1 && ChangeNetState == 1)
                        {
                            HintManager.INSTANCE.ShowNormalHint("已重新连上WiFi");
                            ChangeNetState = 0;
                        }
                        break;

                }
            }
        }
    }

    private void OnApplicationEnterForegroundCallBack(AbstractNotificationMessage message)
    {
    }

    /// <summary>
    /// Asks for the price of the current content: iPhone uses the sale-price request, Android uses
    /// PaymentBusiness, and no request is made on other platforms.
    /// </summary>
    void GetSalePrice()
    {
        List<SalePriceRequest> goodsIdList = new List<SalePriceRequest>();
        SalePriceRequest goodsId;
        if (VideoSourceAdapter.currentVideo.sourceEnum == PlaySourceEnum.TV)
        {
            goodsId = new SalePriceRequest(VideoSourceAdapter.currentVideo.EpsID, GoodsTypeSHELL);
        }
        else
        {
            goodsId = new SalePriceRequest( VideoSourceAdapter.currentVideo.contId, GoodsTypeProgram);
        }

        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            goodsIdList.Add(goodsId);
            GetSalePrice(goodsIdList);
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            // On Android the presence of EpsID decides all three values together: the series id
            // with the shell goods and resource types, or the content id with the program types.
            string contId = string.IsNullOrEmpty(VideoSourceAdapter.currentVideo.EpsID) ? VideoSourceAdapter.currentVideo.contId : VideoSourceAdapter.currentVideo.EpsID;

            string goodsType = string.IsNullOrEmpty(VideoSourceAdapter.currentVideo.EpsID) ? GoodsTypeProgram : GoodsTypeSHELL;
            string resType = string.IsNullOrEmpty(VideoSourceAdapter.currentVideo.EpsID) ? ResourceTypeMovie : ResourceTypeShell;
            PaymentBusiness.Instance.SetGoods(contId, goodsType, "102", resType, contId, VideoSourceAdapter.currentVideo.name, VideoSourceAdapter.currentVideo.mgdbId);
            PaymentBusiness.Instance.msgtype = "vrContent";
            PaymentBusiness.Instance.GetSalesPricing(PaymentBusiness.Instance.CurGoodsInfo);
            // The success handler subscribes here and unsubscribes itself in
            // OnSalesPricingSuccess, so it runs once per request.
            PaymentBusiness.Instance.OnGetSalesPricingSuccess += OnSalesPricingSuccess;
        }
    }

    /// <summary>
    /// Takes the first price from PaymentBusiness and shows the pay hint with it.
    /// </summary>
    void OnSalesPricingSuccess()
    {
        PaymentBusiness.Instance.OnGetSalesPricingSuccess -= OnSalesPricingSuccess;
        string priceValue = PaymentBusiness.Instance.GetPrize(0);
        ShowPayHintAction(priceValue);
    }


    /// <summary>
    /// Shows the pay hint with the price: live and no-preview content get the plain buy text,
    /// content with a preview gets the preview-minutes variant; every hint's button calls IOSPay.
    /// </summary>
    void ShowPayHintAction(string priceValue)
    {
        string s_buyTips = string.Format("{0}元购买观看", priceValue);
        if (VideoUrlInfo.isLive)
        {
            CurrentNakedEyesUIManager().ShowPayHint(s_buyTips, IOSPay);
        }
        else
        {
            int tryMinutes = Convert.ToInt32(VideoUrlInfo.UrlInfo.TrySeeDuration) / 60;
            if (tryMinutes > 0)
            {
                CurrentNakedEyesUIManager().ShowTryTimePayHint(tryMinutes, priceValue, IOSPay);
            }
            else
            {
                CurrentNakedEyesUIManager().ShowPayHint(s_buyTips, IOSPay);
            }
        }
    }

    /// <summary>
    /// 收到登录成功的消息
    /// </summary>
    private void LoginCallBack(AbstractNotificationMessage message)
    {
        if (message.messageName == "login_status_changed")
        {
            if (MediaPlayerManager.Instance.IsPlayEnd())
            {
                return;
            }
            if (SingletonSuperMono<AccountManager>.Instance.IsLogin)
            {
                if (WindowManager.Instance.GetCurrentPageId() == PageID.VideoPlayWindow)
                {
                    ReTryGetVideoPlayUrl();
                }
                else
                {
                    needReloadPlayUrl = true;
                }
            }
        }
        // Any message reaching this point resumes playback when the video page is current.
        if (WindowManager.Instance.GetCurrentPageId() == PageID.VideoPlayWindow)
        {
            MediaPlayerManager.Instance.Play();
        }
    }

    /// <summary>
    /// When a native view closes over the video page, playback resumes unless it has already ended.
    /// </summary>
    private void OnBackToUnity(AbstractNotificationMessage message)
    {
        if (message.messageName == "native_view_return")
        {
            if (WindowManager.Instance.GetCurrentPageId() == PageID.VideoPlayWindow)
            {
                if (MediaPlayerManager.Instance.IsPlayEnd())
                {
                    return;
                }
                MediaPlayerManager.Instance.Play();
            }
        }
    }

    /// <summary>
    /// Re-requests the play URL half a second after a successful payment.
    /// </summary>
    IEnumerator PayResultWait()
    {
        yield return new WaitForSeconds(0.5f);
        ReTryGetVideoPlayUrl();
    }

    /// <summary>
    /// Pending seek target; a value above 0 makes a trial URL show the try-watch-over panel, and
    /// Back resets it.
    /// </summary>
    public float needSeekTime = 0f;
    /// <summary>
    /// Set when login finished away from the video page; Back clears it.
    /// </summary>
    public bool needReloadPlayUrl = false;
    IEnumerator DelayLoginbackToPay()
    {
        yield return new WaitForSeconds(1.2f);
        IOSPay();
    }

    /// <summary>
    /// Posts a rotation message and waits 0.1 seconds before opening the membership page so the
    /// page opens after the rotation request.
    /// </summary>
    IEnumerator GotoMembershipWindowWait()
    {
        Bundle bundle = new Bundle();
        SingletonSuperMono<NotificationCenter>.Instance.PostNotification(new ChangeScreenRotationMessage(1));
        yield return new WaitForSeconds(0.1f);
        WindowManager.Instance.ShowPage(PageID.MemberShipWindow, bundle);
    }

    /// <summary>
    /// Rotates first only if the screen is landscape, then opens the native pay flow with the saved
    /// price JSON.
    /// </summary>
    IEnumerator GotoIOSIAPPayActionWait()
    {
        if (SingletonSuperMono<ScreenChangeManager>.Instance.CurrentOrientation == screenOrientation.landScape)
        {
            SingletonSuperMono<NotificationCenter>.Instance.PostNotification(new ChangeScreenRotationMessage(1));
            yield return new WaitForSeconds(0.1f);
        }
        MGVRRouter.PushToPay(PaymentBusiness.PaymentWay.ApplePay, _salePriceResponseJson, null);
    }

    /// <summary>
    /// A successful payment hides the purchase hint and schedules a new URL request; a failure is
    /// only logged.
    /// </summary>
    public void PayCallBack(AbstractNotificationMessage message)
    {
        if (message.messageName == "pay_callback_message")
        {
            PayCallbaclMessage payCallBack = message as PayCallbaclMessage;
            if (payCallBack.isSuccess)
            {
                LogInfo("pay success");
                CurrentUIManager.HideCurrentHint();
                StartCoroutine(PayResultWait());
            }
            else
            {
                LogInfo("pay fail");
            }
        }
    }

    /// <summary>
    /// Price request used on iPhone: the pricing map is keyed by the first request's goods id, the
    /// first price is stored for the pay data manager, and the APPLE_PAY amount is shown.
    /// </summary>
    void GetSalePrice(List<SalePriceRequest> salePriceRequest)
    {
        MobileRequest.GetSalePrice(salePriceRequest, (model, json) =>
        {
            if (model == null)
            {
                LogError("批价为空" + json);
                _salePriceResponseJson = null;
            }
            else
            {
                List<PricingModel> realModel = Singleton<JsonObjectSerializer>.Instance.Deserialize<List<PricingModel>>(model.pricing[salePriceRequest.First().GoodsId].ToString());
                model.prices = realModel;
                Singleton<IOSPayDataManager>.Instance.SetIOSPricingData(model.prices?.First());
                _salePriceResponseJson = json;
                float amount = 0f;
                if (model.prices?.First()?.payments != null)
                {
                    // If several payments carry that code, the last one wins; amount stays 0 when
                    // none matches or parsing fails.
                    for (int i = 0; i < model.prices?.First()?.payments.Count; i++)
                    {
                        if (model.prices?.First()?.payments[i].code == "APPLE_PAY")
                        {
                            float.TryParse(model.prices?.First()?.payments[i]?.amount.ToString(), out amount);

                        }
                    }
                }
                // The amount is divided by 100 for display, e.g. 600 becomes "6" and 1250 becomes
                // "12.5".
                IOSPriceValue = string.Format("{0}", amount / 100f);
                ShowPayHintAction(IOSPriceValue);
            }
        }, (error) =>
        {
            _salePriceResponseJson = null;
            LogError("批价失败" + error);
        });
    }

    /// <summary>
    /// Entry for all pay buttons: pauses, and either sends the user to login (remembering to reopen
    /// payment afterwards) or opens the payment dialog.
    /// </summary>
    public void IOSPay()
    {
        MediaPlayerManager.Instance.Pause();
        var logined = SingletonSuperMono<AccountManager>.Instance.IsLogin;
        if (!logined)
        {
            IsNeedShowRepay = true;
            MGVRRouter.PushToLogin();
            return;
        }
        SingletonSuperMono<DialogManager>.Instance.ShowDialog<PaymentDialog>(DialogEnum.PAYMENT);
    }
    public string IOSPriceValue;

    /// <summary>
    /// Finds the URL entry whose rate type matches the requested resolution and asks the player to
    /// switch; the new resolution is only adopted in OnChangeQualityFinish. An entry with no URL
    /// still switches with an empty string.
    /// </summary>
    void ChangeVideoRateCoroutine(ResolutionType resolutionType)
    {
        foreach (var rateInfo in VideoSourceAdapter.currentVideo.urlinfos)
        {
            if (rateInfo.RateType == ((int)resolutionType))
            {
                string videoUrl = "";
                if (!string.IsNullOrEmpty(rateInfo.Url))
                {
                    videoUrl = rateInfo.Url;
                }
                rateTypeTemp = resolutionType;
                MediaPlayerManager.Instance.ChangeResolution(videoUrl);
                ksLogGetPlayUrlEvent("0", videoUrl, "0");
                return;
            }
        }
        OnChangeVideoResolutionFailed?.Invoke();
    }

    /// <summary>
    /// End-of-playback behaviour follows the user's play type: next source, replay, or stop and
    /// show the stop UI.
    /// </summary>
    public void OnVideoPlayEnd(int info, string end)
    {
        Debug.Log("lkg----OnVideoPlayEnd");
        switch (SettingController.CurVideoPlayType)
        {
            case VideoPlayType.AutoContinue:
                MediaPlayerManager.Instance.currentPlayerSource.GetNextSource();
                break;
            case VideoPlayType.SingleCycle:
                StartCoroutine(Replay());
                break;
            case VideoPlayType.PauseOnStop:
                PauseOnStop();
                break;
        }
    }

    /// <summary>
    /// Waits one frame before replaying.
    /// </summary>
    IEnumerator Replay()
    {
        yield return 0;
        MediaPlayerManager.Instance.mediaPlayer.RePlay();
    }

    /// <summary>
    /// Stops the player and lets the current UI show its stopped state.
    /// </summary>
    public void PauseOnStop()
    {
        MediaPlayerManager.Instance.Stop();
        CurrentUIManager.PauseOnStop();
    }

    /// <summary>
    /// 1-based position of the next episode; -1 until GetNextVideoSource runs, and reset in
    /// OnDestroy.
    /// </summary>
    int videosIndex = -1;

    /// <summary>
    /// Moves to the next episode: from the playing item's index it loads the following list item,
    /// then its detail and URL. Example: index 5 of TotalCount 12 becomes 6; when the index already
    /// equals TotalCount playback stops.
    /// </summary>
    public void GetNextVideoSource()
    {
        if (VideoContent != null && VideoContent.TotalCount > 0)
        {
            videosIndex =VideoContent.VideoContontPlayingData.index;
            if (videosIndex < VideoContent.TotalCount)
            {
                videosIndex++;
                GetVideoContentData(videosIndex, (model) =>
                {
                    GetVideoContentData(model.PID, GetVideoPlayUrl);
                });
            }
            else
            {
                PauseOnStop();
            }
        }
        else
        {
            PauseOnStop();
        }
    }

    /// <summary>
    /// Plays the next splash video: the current one's position is searched only once, then
    /// advanced; after the last item nothing happens.
    /// </summary>
    public void GetNextSplashVideo()
    {
        var data = VideoSourceAdapter.splashVideos as List<ComponentDataModel>;
        var lis = data;
        if (data != null && lis.Count > 0)
        {
            if (splashVideoIndex < 0)
            {
                for (int i = 0; i < lis.Count; i++)
                {
                    if (VideoSourceAdapter.currentVideo.contId == lis[i].pID)
                    {
                        splashVideoIndex = i;
                        break;
                    }
                }
            }
            if (splashVideoIndex < lis.Count - 1)
            {
                splashVideoIndex++;
                string contId = lis[splashVideoIndex].pID;
                GetVideoContentData(contId, GetVideoPlayUrl);
            }
        }
    }

    /// <summary>
    /// Tag 4 is used when the current video has no start time and 5 when it has one; the same rule
    /// is used by all like requests below.
    /// </summary>
    public void GiveLike()
    {
        int tag = VideoSourceAdapter.currentVideo.startTime == 0 ? 4 : 5;
        MobileRequest.GiveLike(VideoSourceAdapter.currentVideo.contId, isSuccess =>
        {
            LogInfo("GiveLike " + (isSuccess ? "success" : "failed") + VideoSourceAdapter.currentVideo.contId);
        }, tag: tag,numbers:10);
    }

    public void CancelLike()
    {
        int tag = VideoSourceAdapter.currentVideo.startTime == 0 ? 4 : 5;
        MobileRequest.CancelLike(VideoSourceAdapter.currentVideo.contId, isSuccess =>
        {
            LogInfo("CancelLike " + (isSuccess ? "success" : "failed") + VideoSourceAdapter.currentVideo.contId);
        }, tag: tag);
    }

    public void CheckGiveLikeState(Action<bool> action)
    {
        if (SingletonSuperMono<AccountManager>.Instance.IsLogin)
        {
            CheckGiveLikeStateRequest(VideoSourceAdapter.currentVideo.contId, action);
        }
    }

    private void CheckGiveLikeStateRequest(string contid, Action<bool> action)
    {
        int tag = VideoSourceAdapter.currentVideo.startTime == 0 ? 4 : 5;
        MobileRequest.CheckGiveLikeState(contid, (HasUserLikeModel model) =>
        {
            LogInfo("CheckGiveLikeState Success: " + VideoSourceAdapter.currentVideo.contId);
            action?.Invoke(model.has);
        }, tag: tag);
    }

    public void GetGiveLikeCount(Action<int> action)
    {
        int tag = VideoSourceAdapter.currentVideo.startTime == 0 ? 4 : 5;
        MobileRequest.GetGiveLikeCount(VideoSourceAdapter.currentVideo.contId, (int count) =>
        {
            LogInfo("GetGiveLikeCount Success: " + VideoSourceAdapter.currentVideo.contId);
            action?.Invoke(count);
        }, tag: tag);
    }

    /// <summary>
    /// Favourites use the series asset id when the detail has an episode list and the single asset
    /// id otherwise; live programs use type "6" instead of "1".
    /// </summary>
    public void CheckUserFavorites(Action<bool> action)
    {
        string contId = "";
        string type = "1";
        if ((VideoContent != null)
            && (VideoContent.VideoContontDatasInData?.Count >= 1))
        {
            contId = VideoSourceAdapter.currentVideo.EpsAssetID;
        }
        else
        {
            contId = VideoSourceAdapter.currentVideo.assetId;
        }
        if (VideoContent != null && VideoContent.VideoProgramV2Type == VideoProgramType.Live)
        {
            type = "6";
        }
        MobileRequest.CheckUserFavorite(contId, type, (isYes) =>
        {
            LogInfo("VideoWindowManager CheckUserFavoritesRequest hasFavorites :{0}", isYes);
            action?.Invoke(isYes);
        }, (error) =>
        {
            LogError("VideoWindowManager CheckUserFavoritesRequest error: " + error);
        });
    }

    /// <summary>
    /// Same id choice as CheckUserFavorites; live programs also send their mgdbId and force type 6,
    /// overriding the argument.
    /// </summary>
    public void AddUserFavorites(int type = 1)
    {
        string contId = "";
        if ((VideoContent != null)
            && (VideoContent.VideoContontDatasInData?.Count >= 1))
        {
            contId = VideoSourceAdapter.currentVideo.EpsAssetID;
        }
        else
        {
            contId = VideoSourceAdapter.currentVideo.assetId;
        }
        string mgdbId = "";
        if (VideoContent != null && VideoContent.VideoProgramV2Type == VideoProgramType.Live)
        {
            mgdbId = VideoSourceAdapter.currentVideo.mgdbId;
            type = 6;
        }
        AddUserFavoritesRequest request = new AddUserFavoritesRequest(VideoSourceAdapter.currentVideo.contId, contId, mgdbId);
        request.ContName = VideoSourceAdapter.currentVideo.name;
        request.Type = type.ToString();
        MobileRequest.AddUserFavorites(request, (isSuccess) => {
            LogInfo("AddUserFavoritesRequest ===>" + (isSuccess ? "success" : "failed"));
        }, (error) => {
            LogInfo("AddUserFavoritesRequest failed");
        });
    }

    /// <summary>
    /// Re-posts the rotation for VR, near-eye or normal mode, except while a payment is pending
    /// after login.
    /// </summary>
    public void RefreshScreenRotation()
    {
        int mode = -1;
        if (LanmetoManager.SDK.IsVRMode)
        {
            mode = 2;
        }
        else if (Instance.SettingController.GetCurrentPlayMode() == PlayModeEnum.NearEye)
        {
            mode = 3;
        }
        else
        {
            mode = 0;
        }
        if (!Instance.IsNeedShowRepay)
        {
            SingletonSuperMono<NotificationCenter>.Instance.PostNotification(new ChangeScreenRotationMessage(mode));
        }
    }

    /// <summary>
    /// Maps the player's load state to loading or playing: state 4 shows the spinner, any other
    /// value hides it and reapplies the chosen playback speed.
    /// </summary>
    private void ChangePlayLoadingState(int media)
    {
        var loadingState = MediaPlayerManager.Instance.GetLoadState();
        LogInfo("PlayLoadingState: " + loadingState);

        if (loadingState == 4)
        {
            //loading State
            MediaPlayerManager.Instance.ChangeVideoPlayState(VideoPlayStateEnum.loading);
            ShowLoading(true);
        }
        else
        {
            //Playing State
            MediaPlayerManager.Instance.ChangeVideoPlayState(VideoPlayStateEnum.playing);
            // For live sources the player may not send a quality finish event, so a pending rate
            // change is completed here when loading ends.
            if (VideoSourceAdapter.currentVideo?.sourceEnum == PlaySourceEnum.Live && IsRateChanging)
            {
                OnChangeQualityFinish(0, 0);
            }
            ShowLoading(false);
            MediaPlayerManager.Instance.SetPlaybackRate(SettingController.GetCurrentPlaySpeed());
        }
    }

    /// <summary>
    /// The placeholder image is hidden once the first frame renders.
    /// </summary>
    private void OnOnFirstVideoFrameRendered(int info)
    {
        if (SettingController != null)
        {
            SettingController.IsShowVideoPrepareImage = false;
            CurrentUIManager.CurrentPage?.ShowVideoPrepareImage(false);
        }
    }

    /// <summary>
    /// Adopts the resolution saved in rateTypeTemp, updates the current video and logo, and raises
    /// the success event.
    /// </summary>
    private void OnChangeQualityFinish(int media, int i)
    {
        LogInfo("ChangeQualityFinish");
        currentResolutionType = rateTypeTemp;
        VideoSourceAdapter.currentVideo.SetResolutionType(currentResolutionType);
        SetLormeroTip((int)currentResolutionType - 1);
        OnChangeVideoResolutionSuccess?.Invoke(currentResolutionType);
    }

    private void OnChangeQualityFailed(int media)
    {
        LogInfo("ChangeQualityFailed");
        OnChangeVideoResolutionFailed?.Invoke();
    }

    /// <summary>
    /// Resets ratio and scale for the new video size, then divides the original logo scale by the
    /// video transform scale so the logo keeps its size: logo (1,1,1) with video scale (2,1,1)
    /// becomes (0.5,1,1).
    /// </summary>
    private void OnNaturalSizeDidChange(int media)
    {
        LogInfo("OnNaturalSizeDidChange");
        MediaPlayerManager.Instance.SetPlayRatio(PlayRatioEnum.Default);
        MediaPlayerManager.Instance.SetPlayScale(CanvasSpace.gameObject.activeSelf ? PlayScaleEnum.SPACE : PlayScaleEnum.STANDARD);

        Vector3 videoRatioTransLocalScale = MediaPlayerManager.Instance.videoRatioTransform.localScale;
        MediaPlayerManager.Instance.LormeroLogo.transform.localScale = new Vector3(logoScale.x / videoRatioTransLocalScale.x, logoScale.y / videoRatioTransLocalScale.y, logoScale.z / videoRatioTransLocalScale.z);
    }

    /// <summary>
    /// The spinner is suppressed while the try-watch-over panel is visible on the normal page.
    /// </summary>
    public void ShowLoading(bool isShow)
    {
        if ((CurrentUIManager.CurrentPage as NormalVideoPlayPage) != null
        && (((NormalVideoPlayPage)CurrentUIManager.CurrentPage).tryWatchOver.IsShowTryWatchOver()))
        {
            isShow = false;
        }
        CurrentUIManager.ShowLoading(isShow);
    }

    /// <summary>
    /// 处理视频开始播放事件
    /// </summary>
    /// <param name="state"></param>
    private void OnVideoPrepared(int state = 0)
    {
        if (!CameraController.LockGyroControl )
        {
            CameraController.Relocation();
        }
    }

    void GetMatchMgdbIdInfo()
    {
        livingBusiness.GetMgdbIdInfoData(VideoSourceAdapter.currentVideo.mgdbId, OnGetMatchMgdbIdInfo);
    }

    /// <summary>
    /// Fills live match data into the current video: name, start and end time from the matching
    /// commentary slot or from the program, and a default action for each list item; then either
    /// shows the not-started view or starts loading.
    /// </summary>
    void OnGetMatchMgdbIdInfo(PendantProgramModel mgdbIdInfo)
    {
        if (VideoSourceAdapter.currentVideo == null)
        {
            LogInfo("Current no playing video");
            return;
        }
        currentMgdbIdInfo = mgdbIdInfo;
        VideoSourceAdapter.currentVideo.SetName(currentMgdbIdInfo.title);
        if (mgdbIdInfo.explanationList != null)
        {
            for (int i = 0; i < mgdbIdInfo.explanationList.Count; i++)
            {
                LivingRecommendDataModel model = mgdbIdInfo.explanationList[i];
                if (model.pID == VideoSourceAdapter.currentVideo.contId)
                {
                    //如果一级解说列表是有轮次的时间，根据ID更新时间，如果没有更新，则使用节目本身的时间
                    if (model.soltStartTime != 0 || model.soltEndTime != 0)
                    {
                        VideoSourceAdapter.currentVideo.SetStartTime(model.soltStartTime);
                        VideoSourceAdapter.currentVideo.SetEndTime(model.soltEndTime);
                    }
                    else
                    {
                        VideoSourceAdapter.currentVideo.SetStartTime(mgdbIdInfo.startTime);
                        VideoSourceAdapter.currentVideo.SetEndTime(mgdbIdInfo.endTime);
                    }
                    VideoSourceAdapter.currentVideo.SetName(model.name);
                }
                addAction(model);
                // Items are numbered from 1 in list order.
                model.action.@params.index = (i + 1);

            }
        }
        JudgLiveType();
        // A program whose start lies in the future gets the countdown (with trailers when
        // available); loading begins in OnCountDownFinish.
        if (mgdbIdInfo.startTime > CommonUtils.GetTimeStampMiliseconds())
        {
            LiveNotStart(mgdbIdInfo);
        }
        else
        {
            GetVideoContentData(VideoSourceAdapter.currentVideo.contId, GetVideoPlayUrl);
        }
      
    }

    private void OnGetLivingRecommendData(LivingRecommendModel livingRecommendModel)
    {
        // The more-angles button appears only when there are at least two commentaries or
        // explanations, or any replay.
        if (livingRecommendModel != null)
        {
            if ((livingRecommendModel.explanationList != null && livingRecommendModel.explanationList?.Count >1  )
                || (livingRecommendModel.replayList != null && livingRecommendModel.replayList?.Count>0)
                || (livingRecommendModel.commentaryList != null && livingRecommendModel.commentaryList.Count>1))
            {
                LivePlayUIManager.SetMoreAspects(livingRecommendModel);
                LivePlayUIManager.ShowMoreAspectBtn(true);
                CardBoardUIManager.ExplanationMenu.GetExplationAndReplayData(livingRecommendModel);
            }
            else
            {
                LivePlayUIManager.ShowMoreAspectBtn(false);
            }
        }
        else
        {
            LivePlayUIManager.ShowMoreAspectBtn(false);
        }

    }

    /// <summary>
    /// Fills any missing action fields of a live list item, so it can open its detail page: missing
    /// ids and name come from the item, page and location from the current player page, and extra
    /// carries the current mgdbId.
    /// </summary>
    private void addAction(WelvoZa.LivingRecommendDataModel data)
    {
        if (data.action == null)
        {
            data.action = new WelvoZa.ActionModel();
        }
        if (data.action.@params == null)
        {
            data.action.@params = new WelvoZa.ActionParamModel();
        }
        if (string.IsNullOrEmpty(data.action.type))
        {
            data.action.type = "JUMP_DETAIL_PAGE";
        }
        if (string.IsNullOrEmpty(data.action.@params.contentID))
        {
            data.action.@params.contentID = data.pID;
        }
        if (string.IsNullOrEmpty(data.action.@params.programId))
        {
            data.action.@params.programId = data.pID;
        }
        if (string.IsNullOrEmpty(data.action.@params.programName))
        {
            data.action.@params.programName = data.name;
        }
        if (string.IsNullOrEmpty(data.action.@params.pageID))
        {
            data.action.@params.pageID = VideoSourceAdapter.currentVideo.CurrentPlayerPageID();
        }
        if (string.IsNullOrEmpty(data.action.@params.location))
        {
            data.action.@params.location = VideoSourceAdapter.currentVideo.CurrentPlayerPageID();
        }
        if (data.action.@params.extra == null)
        {
            Dictionary<string, object> ext = new Dictionary<string, object>();
            ext.Add("mgdbId", VideoSourceAdapter.currentVideo.mgdbId);
            data.action.@params.extra = ext;
        }
    }
    void GetRecommend()
    {
        recommendBusiness.GetRecommenderData(OnGetRecommenderData, OnGetRecommendFailed);
    }

    /// <summary>
    /// Copies recommendations into the watch-end menus: up to 10 items each for the horizontal and
    /// vertical flat menus (live replay uses the live pages) and up to 3 for the CardBoard menu,
    /// each also given the current detail.
    /// </summary>
    private void OnGetRecommenderData(MovieRecommendModel movieRecommend)
    {
        BaseWatchEndMenu menuHor = NormalPlayUIManager.pageHorizontal.WatchEndMenu;
        if (VideoSourceAdapter.currentVideo.sourceEnum == PlaySourceEnum.LiveBackWatch)
        {
            menuHor = LivePlayUIManager.pageHorizontal.WatchEndMenu;
        }

        menuHor.MovieRecommend.Clear();
        if (movieRecommend?.data == null || movieRecommend == null)
        {
            menuHor.hasRecommend = false;
        }
        else
        {
            menuHor.hasRecommend = true;
            if (movieRecommend != null && movieRecommend.data.Count >= 10)
            {
                for (int i = 0; i < 10; i++)
                {
                    menuHor.MovieRecommend.Add(movieRecommend != null ? movieRecommend.data[i] : null);
                }
            }
            else
            {
                for (int i = 0; i < movieRecommend?.data.Count; i++)
                {
                    menuHor.MovieRecommend.Add(movieRecommend != null ? movieRecommend.data[i] : null);
                }
            }
        }
        menuHor.detailModel = VideoContent;
        BaseWatchEndMenu menuVer = NormalPlayUIManager.pageVertical.WatchEndMenu;
        if (VideoSourceAdapter.currentVideo.sourceEnum == PlaySourceEnum.LiveBackWatch)
        {
            menuVer = LivePlayUIManager.pageVertical.WatchEndMenu;
        }
        menuVer.MovieRecommend.Clear();
        if (movieRecommend?.data == null || movieRecommend == null)
        {
            menuVer.hasRecommend = false;
        }
        else
        {
            menuVer.hasRecommend = true;
            if (movieRecommend != null && movieRecommend.data.Count >= 10)
            {
                for (int i = 0; i < 10; i++)
                {
                    menuVer.MovieRecommend.Add(movieRecommend != null ? movieRecommend.data[i] : null);
                }
            }
            else
            {
                for (int i = 0; i < movieRecommend?.data.Count; i++)
                {
                    menuVer.MovieRecommend.Add(movieRecommend != null ? movieRecommend.data[i] : null);
                }
            }
        }
        menuVer.detailModel = VideoContent;
        WatchEndMenuCardbrod cardbordMenu = CardBoardUIManager.WatchEndMenuCardbrodMenu;
        cardbordMenu.MovieRecommend.Clear();
        if (movieRecommend?.data == null || movieRecommend == null)
        {
            cardbordMenu.hasRecommendData = false;
        }
        else
        {
            cardbordMenu.hasRecommendData = true;
            if ((movieRecommend != null) && (movieRecommend.data.Count >= 3))
            {
                for (int i = 0; i < 3; i++)
                {
                    cardbordMenu.MovieRecommend.Add(movieRecommend != null ? movieRecommend.data[i] : null);
                }
            }
            else
            {
                for (int i = 0; i < movieRecommend?.data.Count; i++)
                {
                    cardbordMenu.MovieRecommend.Add(movieRecommend != null ? movieRecommend.data[i] : null);
                }
            }
        }
        cardbordMenu.detailModel = VideoContent;
    }

    private void OnGetRecommendFailed(RestException erro)
    {
        LogInfo("OnGetRecommendFailed " + erro);
    }

    /// <summary>
    /// Leaves the player: uploads history for non-trial videos, hides the player mesh and this
    /// object, and navigates back according to how playback was entered.
    /// </summary>
    public void Back()
    {
        if (!isTrialVideo())
        {
            MediaPlayerManager.Instance.currentPlayerSource.UploadHistory();
        }

        MediaPlayerManager.Instance.playerMeshContainer.SetActive(false);
        gameObject.SetActive(false);

        if (!LanmetoManager.SDK.IsVRMode)
        {
            SingletonSuperMono<NotificationCenter>.Instance.PostNotification(new ChangeScreenRotationMessage(1));
        }

        needSeekTime = 0f;
        needReloadPlayUrl = false;
        // Entered from home: the window stack is cleared to the channel and one step back is
        // taken; entered from a movie: only the stack is cleared; in VR a movie entry is turned
        // into a home entry before returning.
        if (SingletonSuperMono<MainScenceModeManager>.Instance.HomeEnter && !LanmetoManager.SDK.IsVRMode)
        {
            IxvoRa.Class.Singleton<WindowManager>.Instance.ClearWindowToChanel();
            IxvoRa.Class.Singleton<WindowManager>.Instance.ReturnToPrevious();
            SingletonSuperMono<MainScenceModeManager>.Instance.HomeEnter = false;
        }
        else if (SingletonSuperMono<MainScenceModeManager>.Instance.MovieEnter && !LanmetoManager.SDK.IsVRMode)
        {
            IxvoRa.Class.Singleton<WindowManager>.Instance.ClearWindowToChanel();
            SingletonSuperMono<MainScenceModeManager>.Instance.MovieEnter = false;
        }
        else
        {
            if (LanmetoManager.SDK.IsVRMode && SingletonSuperMono<MainScenceModeManager>.Instance.MovieEnter)
            {
                SingletonSuperMono<MainScenceModeManager>.Instance.MovieEnter = false;
                SingletonSuperMono<MainScenceModeManager>.Instance.HomeEnter = true;
            }
            IxvoRa.Class.Singleton<WindowManager>.Instance.ReturnToPrevious();
        }
        
    }

    /// <summary>
    /// Shows the logo sprite for a zero-based index; negative or too large indices leave the logo
    /// unchanged.
    /// </summary>
    public void SetLormeroTip(int index)
    {
        if (LogoTextures.Count <= index || index < 0)
        {
            return;
        }
        MediaPlayerManager.Instance.LormeroLogo.sprite = LogoTextures[index];
    }

    private void SwitchLogoState()
    {
        MediaPlayerManager.Instance.LormeroLogo.gameObject.SetActive(LogoLiveSwitch && LogoVideoTypeSwitch);
    }

    /// <summary>
    /// When the live program has trailers, the trailer source plays them behind the countdown;
    /// otherwise a plain countdown is shown.
    /// </summary>
    private void LiveNotStart(PendantProgramModel data)
    {
        if (data.trailers != null && data.trailers.Count > 0)
        {
            TrailerPlayerSource player = (TrailerPlayerSource)MediaPlayerManager.Instance.GetPlayerSourceByType(PlaySourceEnum.Trailer);
            player.Trailers = data.trailers;
            player.GetNextSource();
            CardBoardUIManager.ShowRightTime = true;
            CurrentUIManager.ShowCountdownViewWithVideo(data, OnCountDownFinish);
        }
        else
        {
            CardBoardUIManager.ShowRightTime = false;
            CurrentUIManager.ShowCountdownView(data, OnCountDownFinish);
        }
    }

    /// <summary>
    /// When the countdown ends the normal detail and URL loading starts for the current content.
    /// </summary>
    private void OnCountDownFinish(PendantProgramModel data)
    {
        GetVideoContentData(VideoSourceAdapter.currentVideo.contId, GetVideoPlayUrl);
    }

    /// <summary>
    /// Reports how long the detail took since Awake, with network type, account and local IP; the
    /// event is sent from the IP callback.
    /// </summary>
    private void ksLogDetailPageLoadTimeEvent(string result)
    {
        long loadTimeInterval = IxvoRa.Method.MethodUtils.GetTimeStampMiliseconds() - startTimeInterval;
        string networkType = IxvoRa.Method.MethodUtils.GetCurrentNetworkType();
        string account = "";
        if (SingletonSuperMono<AccountManager>.Instance.IsLogin)
        {
            account = SingletonSuperMono<AccountManager>.Instance.secondTokenData.mobile;
        }
        IxvoRa.Method.MethodUtils.GetLocalIP(localIP =>
        {
            SolvaLin.BraraTix.SendQualityEvent(new VideoDetailPageLoadTimeEvent()
            {
                result = result,
                loadTime = loadTimeInterval.ToString(),
                ContentID = VideoSourceAdapter.currentVideo.contId,
                account = account,
                networkType = networkType,
                localDns = localIP
            });
        });
    }

    /// <summary>
    /// Reports a play URL event for the last requested content with the current play session id.
    /// </summary>
    private void ksLogGetPlayUrlEvent(string loadTime, string playUrl, string result)
    {
        string account = "";
        if (SingletonSuperMono<AccountManager>.Instance.IsLogin)
        {
            account = SingletonSuperMono<AccountManager>.Instance.secondTokenData.mobile;
        }
        string networkType = IxvoRa.Method.MethodUtils.GetCurrentNetworkType();
        IxvoRa.Method.MethodUtils.GetLocalIP(ipAddress =>
        {
            SolvaLin.BraraTix.SendQualityEvent(new GetPlayUrlEvent
            {
                ContentID = videoPlayUrlContId,
                playSessionID = VideoSourceAdapter.currentVideo.PlaySession,
                loadTime = loadTime,
                playurl = playUrl,
                result = result,
                account = account,
                networkType = networkType,
                localDns = ipAddress
            });
        });
    }
}
