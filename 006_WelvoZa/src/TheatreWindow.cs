/*
 * Drives a Unity theatre screen for video playback. Start builds lookup tables of strategy objects
 * for player SDK, play mode, play type, scale, ratio, player source and pre-treatment, plus a UI
 * state machine and a play state machine, then subscribes to the UI pages and business objects.
 * User actions store a VideoSource in VideoSourceAdapter.currentVideo and call AnalizeVideo, which
 * selects the matching player source; play URLs from theatreBusiness arrive in OnGetPlayUrlData,
 * which sets the mesh and loads mediaPlayer. Each Change* call only selects a strategy, and the
 * matching Apply* call runs it. Playback milestones are reported as JSON statistics once the play
 * URL's host IP is resolved.
 */
using LivingShowPostData = LivingNoticePostData;
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using IxvoRa.Class;
using IxbeTiaNet.Log.UITools.Search.GetReqTest;

/// <summary>
/// One scene-wide instance, reachable through SingletonMono&lt;TheatreWindow&gt;.Instance. The
/// strategy and state objects receive this window in their Init calls.
/// </summary>
public class TheatreWindow : SingletonMono<TheatreWindow>
{
    /// <summary>
    /// Parent of the poster RawImages. Start collects them into PosterRaws, and SetLightBeam looks
    /// up the light-beam objects beneath it by name.
    /// </summary>
    [Header("影院海报框")]
    public GameObject Posters;
    /// <summary>
    /// Hidden from the Inspector because ChangePlayerSDK assigns it at runtime from the
    /// JalreLiaPlayer singleton. Update, Play, Pause and Seek all dereference it.
    /// </summary>
    [HideInInspector]
    public JalreLiaPlayer mediaPlayer;
    public List<GameObject> mediaPlayerMeshList = new List<GameObject>();
    public GameObject playerMeshContainer;
    public Transform tvScaleTransform;
    public Transform videoRatioTransform;
    public Transform videoScaleTransform;
    /// <summary>
    /// Paired left/right/center renderers for each projection (flat, sphere, half, 8K, fisheye).
    /// The SetShader overloads write texture offset and scale onto such objects, one object for
    /// mono or a left/right pair for stereo.
    /// </summary>
    public GameObject planeLeft;
    public GameObject planeRight;
    public GameObject planeCenter;
    public GameObject sphereLeft;
    public GameObject sphereRight;
    public GameObject sphereCenter;
    public GameObject halfLeft;
    public GameObject halftRight;
    public GameObject halfCenter;
    public GameObject _8kLeft;
    public GameObject _8kRight;
    public GameObject fisheyeLeft;
    public GameObject fishEyeRight;
    public GameObject fishEyeCenter;
    public Transform theatreSceneRoot;
    public GameObject UIContainer;
    public TheatreBackBehaviour threatreBack;
    public MovieRecommendPage movieRecommendPage;
    public VideoDetailPage videoDetailPage;
    public VideoControllerBar videoControllerBar;
    public LivingMatchAndShowPage livingMatchAndShowPage;
    public LivingRecommendPage livingRecommendPage;
    public LivingProgramPage livingProgramPage;
    public LivingChangeChannelPage livingChangeChannelPage;
    public VipNotification vipNotification;
    public string maxMediaType;

    [Space(10)]
    [Header("播控标")]
    public GameObject lormeroTip;

    [Space(10)]
    public AbstractPlayMode currentPlayMode;
    public AbstractPlayType currentPlayType;
    public AbstractPlayerSource currentPlayerSource;
    private AbstractPlayRatio currentPlayRatio;
    private AbstractPlayScale currentPlayScale;
    private AbstractPlayPreTreat currentPlayPreTreat;

    /// <summary>
    /// Both machines are created in the Init*Dic methods and only get their state tables when Start
    /// calls Init. Update then advances them each frame through Breathe.
    /// </summary>
    private VideoUIStateMachine videoUIStateMachine;
    private VideoPlayStateMachine videoPlayStateMachine;
    private TheatreBusiness theatreBusiness;
    private LoginBusiness loginBusiness;
    private HistoryBusiness historyBusiness;
    private SettingsBusiness settingsBusiness;
    private LivingBusiness livingBusiness;
    private LocalDataBusiness localDataBusiness;

    /// <summary>
    /// Set by OnResulutionClick and cleared by OnGetPlayUrlData after it shows the switch toast.
    /// The toast therefore appears only for URLs that follow a resolution change.
    /// </summary>
    public bool isResulutionClick;

    private StatisticBusiness statisticBusiness;
    /// <summary>
    /// Target time from the last slider drag: the slider fraction multiplied by the total time.
    /// </summary>
    public float willSeekTime;
    /// <summary>
    /// Play-session identifier. AmberPlayStart sets a fresh GUID for each play start, the end
    /// statistic copies it as jid, and SendSQMEvent falls back to it for jid and Session.
    /// </summary>
    private string currentJid;

    /// <summary>
    /// Overwritten by each SQM callback with the parsed payload, then extended and sent by
    /// SendSQMEvent.
    /// </summary>
    private Dictionary<string, string> map = new Dictionary<string, string>();
    private RawImage[] PosterRaws;
    private VideoCallbackListenerProxy videoCallbackListenerProxy;
    /// <summary>
    /// Keyed strategy tables, each filled once by its Init* method. The Change* methods index them
    /// directly, so an enum value missing from a table throws KeyNotFoundException.
    /// </summary>
    private Dictionary<PlayerSDKEnum, IMediaPlayer> playerSDKDic;
    private Dictionary<PlayModeEnum, AbstractPlayMode> playModeDic;
    private Dictionary<PlayTypeEnum, AbstractPlayType> playTypeDic;
    private Dictionary<PlayScaleEnum, AbstractPlayScale> playScaleDic;
    private Dictionary<PlayRatioEnum, AbstractPlayRatio> playRatioDic;
    private Dictionary<PlaySourceEnum, AbstractPlayerSource> playSourceDic;
    private Dictionary<PreTreatTypeEnum, AbstractPlayPreTreat> playPreTreatDic;
    private Dictionary<VideoUIStateEnum, IState<TheatreWindow>> videoUIStateDic;
    private Dictionary<VideoPlayStateEnum, IState<TheatreWindow>> videoPlayStateDic;
    /// <summary>
    /// Mirror of the play machine's state, written only by ChangeVideoPlayState. Update and IsPause
    /// read it. ResetToDefault changes the machine directly without touching this value, and Start
    /// then calls ShowLightBeamBeforeAnalizeVideo, which sets both to prepare.
    /// </summary>
    private VideoPlayStateEnum currentVideoPlayStateEnum = VideoPlayStateEnum.end;
    /// <summary>
    /// Next free poster slot. SelectPostersPictures resets it and ShowPostersPictures advances it
    /// once per arriving texture.
    /// </summary>
    private int curPosterRawsNum;
    /// <summary>
    /// DOTween sequence for the light-beam animation. SetLightBeam kills it before reusing it.
    /// </summary>
    private Sequence lightTweener;

    public void Start()
    {

        // Points canvas events at the headset camera before any page is initialised, so that UI
        // raycasts work.
        SDKEnvironment.Instance.GetHeadEnvironment().SetCanvasEventCamera();
        WindowManager.Instance.EnableCanvasRaycaster();

        // Poster images are gathered once, from all RawImages under Posters including nested
        // children.
        if (PosterRaws == null)
        {
            PosterRaws = Posters.GetComponentsInChildren<RawImage>();
        }
        // Each business object is fetched from BusinessManager only if the field is still empty.
        // Every handler below relies on these being non-null.
        if (theatreBusiness == null)
        {
            theatreBusiness = BusinessManager.Instance.GetBusiness<TheatreBusiness>(BusinessName.TheatreBusiness);
        }
        if (loginBusiness == null)
        {
            loginBusiness = BusinessManager.Instance.GetBusiness<LoginBusiness>(BusinessName.LoginBusiness);
        }
        if (historyBusiness == null)
        {
            historyBusiness = BusinessManager.Instance.GetBusiness<HistoryBusiness>(BusinessName.HistoryBusiness);
        }
        if (settingsBusiness == null)
        {
            settingsBusiness = BusinessManager.Instance.GetBusiness<SettingsBusiness>(BusinessName.SettingsBusiness);
        }
        if (statisticBusiness == null)
        {
            statisticBusiness = BusinessManager.Instance.GetBusiness<StatisticBusiness>(BusinessName.StatisticBusiness);
        }
        if (livingBusiness == null)
        {
            livingBusiness = BusinessManager.Instance.GetBusiness<LivingBusiness>(BusinessName.LivingBusiness);
        }
        if (localDataBusiness == null)
        {
            localDataBusiness = BusinessManager.Instance.GetBusiness<LocalDataBusiness>(BusinessName.LocalDataBusiness);
        }
        if (videoCallbackListenerProxy == null)
        {
            // The proxy forwards native player SQM callbacks to HandleMediaSQMEvent. It is created
            // once and then handed to the Java-side player.
            videoCallbackListenerProxy = new VideoCallbackListenerProxy();
            videoCallbackListenerProxy.handleSQMEvent = HandleMediaSQMEvent;
        }
        Debug.Log("SetMGPlayerListener Listener ");
        // Registers the proxy through a static Java method call, so native player events can reach
        // this window.
        Singleton<JavaObjectContainer>.Instance.MGPlayer.CallStatic("SetMGPlayerListener", new object[] { videoCallbackListenerProxy });
        // Order matters: every strategy table must exist before the state machines are initialised
        // and before ResetToDefault, because ResetToDefault indexes all of them.
        InitPlayerSDK();
        InitPlayMode();
        InitPlayType();
        InitPlayScale();
        InitPlayRatio();
        InitPlayerSource();
        InitPlayPreTreat();
        InitVideoUIStateMachineDic();
        InitVideoPlayStateMachineDic();
        // Starts the UI machine in show and the play machine in prepare, using the tables built
        // just above.
        videoUIStateMachine.Init(this, videoUIStateDic, VideoUIStateEnum.show);
        videoPlayStateMachine.Init(this, videoPlayStateDic, VideoPlayStateEnum.prepare);
        // Pages are initialised before their events are subscribed. Every subscription below has a
        // matching removal in OnDestroy, so any handler added here also needs a line there.
        movieRecommendPage.Init();
        videoDetailPage.Init();
        videoControllerBar.Init();
        livingMatchAndShowPage.Init();
        livingRecommendPage.Init();
        livingProgramPage.Init();
        livingChangeChannelPage.Init();
        theatreBusiness.OnGetPlayUrlData += OnGetPlayUrlData;
        theatreBusiness.OnGetContentInfoData += OnGetContentInfoData;
        theatreBusiness.OnStartDownloadVideo += OnStartDownloadVideo;
        settingsBusiness.OnWifiChange += OnWifiChange;
        theatreBusiness.GetPosterPictrueUrls += SelectPostersPictures;
        loginBusiness.OnGetSecondaryTokenResult += OnGetSecondaryTokenResult;
        theatreBusiness.OnGetDownRateData += OnGetDownRateData;
        theatreBusiness.OnGetDownloadContentInfoData += OnGetDownloadContentInfoData;
        movieRecommendPage.OnItemClick += OnMovieRecommendItemClick;
        videoControllerBar.OnBackButtonClick += OnBackButtonClick;
        videoControllerBar.OnResolutionClick += OnResulutionClick;
        videoControllerBar.OnPlayButtonClick += OnPlayButtonClick;
        videoControllerBar.OnPauseButtonClick += OnPauseButtonClick;
        videoControllerBar.OnLockButtonClick += OnLockButtonClick;
        videoControllerBar.OnPlayModeClick += OnPlayModeClick;
        videoControllerBar.OnPlayTypeClick += OnPlayTypeClick;
        videoControllerBar.OnPlayRatioClick += OnPlayRatioClick;
        videoControllerBar.OnPlayScaleClick += OnPlayScaleClick;
        videoControllerBar.OnPlayerTimeSliderEndDrag += OnPlayerTimeSliderEndDrag;
        videoControllerBar.OnDownloadButtonClick += OnDownloadButtonClick;
        videoControllerBar.OnReturnToLiveClick += OnReturnToLiveClick;
        videoDetailPage.OnEpisodeClick += OnEpisodeClick;
        videoDetailPage.OnDownloadButtonClick += OnDownloadButtonClick;
        videoDetailPage.ToMyVideoClick += OnToMyVideoClick;
        videoDetailPage.OnStartDownVideo += OnDownloadTVButtonClick;
        livingMatchAndShowPage.OnMatchAndShowTabClick += OnMatchAndShowTabClick;
        livingMatchAndShowPage.OnMatchItemClick += OnMatchItemClick;
        livingMatchAndShowPage.OnLiveShowItemClick += OnLiveShowItemClick;
        livingRecommendPage.OnRecommendTabItemClick += OnRecommendTabClick;
        livingRecommendPage.OnExplanationItemClick += OnExplanationItemClick;
        livingRecommendPage.OnCommentaryItemClick += OnCommentaryItemClick;
        livingRecommendPage.OnRecommendItemClick += OnRecommendItemClick;

        livingProgramPage.OnProgramDateTabClick += OnProgramDataTabClick;
        livingProgramPage.OnProgramItemClick += OnProgramItemClick;

        livingChangeChannelPage.OnTvStationItemClick += OnLivingChannelItemClick;
        livingChangeChannelPage.OnTVStationTabClick += OnLivingLiveTabClick;

        // Day/night changes from the global scene manager tint the posters through
        // ChangePostersState.
        SingletonMono<GlobalSceneManager>.Instance.ChangeDayLightState += ChangePostersState;
        lightTweener = DOTween.Sequence();
        // The launcher's back key goes through its input manager; the app's reaches the top page (OnBackPressed).
        if (WindowManager.Instance.IsLauncherMode)
        {
            SingletonMono<LormeroInputManager>.Instance.RegistBackKey(BackKeyCode.Back, ReturnToPreviousPage);
        }
        // Applies the default mode, type, ratio, scale, source and pre-treatment. The light beam
        // then starts the analysis of whatever video is already stored in
        // VideoSourceAdapter.currentVideo.
        ResetToDefault();
        ShowLightBeamBeforeAnalizeVideo();
    }

    /// <summary>
    /// Teardown mirrors Start: stop playback, restore defaults, hide posters, release the machines
    /// and pages, then detach every event handler Start attached.
    /// </summary>
    public void OnDestroy()
    {
        // Stops the media player before ResetToDefault runs ApplyAll again for the None source.
        mediaPlayer.Stop();
        ResetToDefault();
        if (Posters.activeSelf)
        {
            Posters.SetActive(false);
        }
        videoUIStateMachine.Release();
        videoPlayStateMachine.Release();
        movieRecommendPage.Release();
        videoDetailPage.Release();
        videoControllerBar.Release();
        livingMatchAndShowPage.Release();
        livingRecommendPage.Release();
        livingProgramPage.Release();
        livingChangeChannelPage.Release();
        theatreBusiness.OnGetPlayUrlData -= OnGetPlayUrlData;
        theatreBusiness.OnGetContentInfoData -= OnGetContentInfoData;
        theatreBusiness.OnStartDownloadVideo -= OnStartDownloadVideo;
        settingsBusiness.OnWifiChange -= OnWifiChange;
        theatreBusiness.GetPosterPictrueUrls -= SelectPostersPictures;
        loginBusiness.OnGetSecondaryTokenResult -= OnGetSecondaryTokenResult;
        theatreBusiness.OnGetDownRateData -= OnGetDownRateData;
        theatreBusiness.OnGetDownloadContentInfoData -= OnGetDownloadContentInfoData;
        movieRecommendPage.OnItemClick -= OnMovieRecommendItemClick;
        videoControllerBar.OnBackButtonClick -= OnBackButtonClick;
        videoControllerBar.OnResolutionClick -= OnResulutionClick;
        videoControllerBar.OnPlayButtonClick -= OnPlayButtonClick;
        videoControllerBar.OnPauseButtonClick -= OnPauseButtonClick;
        videoControllerBar.OnLockButtonClick -= OnLockButtonClick;
        videoControllerBar.OnPlayModeClick -= OnPlayModeClick;
        videoControllerBar.OnPlayTypeClick -= OnPlayTypeClick;
        videoControllerBar.OnPlayRatioClick -= OnPlayRatioClick;
        videoControllerBar.OnPlayScaleClick -= OnPlayScaleClick;
        videoControllerBar.OnPlayerTimeSliderEndDrag -= OnPlayerTimeSliderEndDrag;
        videoControllerBar.OnDownloadButtonClick -= OnDownloadButtonClick;
        videoControllerBar.OnReturnToLiveClick -= OnReturnToLiveClick;
        videoDetailPage.OnEpisodeClick -= OnEpisodeClick;
        videoDetailPage.OnDownloadButtonClick -= OnDownloadButtonClick;
        videoDetailPage.ToMyVideoClick -= OnToMyVideoClick;
        videoDetailPage.OnStartDownVideo -= OnDownloadTVButtonClick;
        livingMatchAndShowPage.OnMatchAndShowTabClick -= OnMatchAndShowTabClick;
        livingMatchAndShowPage.OnMatchItemClick -= OnMatchItemClick;
        livingMatchAndShowPage.OnLiveShowItemClick -= OnLiveShowItemClick;
        livingRecommendPage.OnRecommendTabItemClick -= OnRecommendTabClick;
        livingRecommendPage.OnExplanationItemClick -= OnExplanationItemClick;
        livingRecommendPage.OnCommentaryItemClick -= OnCommentaryItemClick;
        livingRecommendPage.OnRecommendItemClick -= OnRecommendItemClick;

        livingProgramPage.OnProgramDateTabClick -= OnProgramDataTabClick;
        livingProgramPage.OnProgramItemClick -= OnProgramItemClick;

        livingChangeChannelPage.OnTvStationItemClick -= OnLivingChannelItemClick;
        livingChangeChannelPage.OnTVStationTabClick -= OnLivingLiveTabClick;

        SingletonMono<GlobalSceneManager>.Instance.ChangeDayLightState -= ChangePostersState;
    }

    #region 初始化
    /// <summary>
    /// Creates one wrapper per player SDK. ChangePlayerSDK reuses these instances instead of
    /// creating new ones.
    /// </summary>
    private void InitPlayerSDK()
    {
        if (playerSDKDic == null)
        {
            playerSDKDic = new Dictionary<PlayerSDKEnum, IMediaPlayer>();
            playerSDKDic.Add(PlayerSDKEnum.BitPlayer, new BitPlayer());
            playerSDKDic.Add(PlayerSDKEnum.EasyMovieTexturePlayer, new EasyMoviePlayer());
            playerSDKDic.Add(PlayerSDKEnum.Svr8KPlayer, new Svr8kPlayer());
        }
    }

    /// <summary>
    /// Rebinds the shared JalreLiaPlayer to another SDK wrapper. Handlers are removed before Init
    /// and added again after it, so prepare, end and error callbacks are never registered twice.
    /// The early returns for a missing table or an unknown SDK come after that removal, which
    /// leaves the player with none of these callbacks in those cases.
    /// </summary>
    public void ChangePlayerSDK(PlayerSDKEnum playerSDKEnum)
    {
        mediaPlayer = SingletonMono<JalreLiaPlayer>.Instance;
        if (mediaPlayer == null)
        {
            return;
        }
        if (mediaPlayer.GetCurrentMediaPlayer() != null)
        {
            mediaPlayer.UnRegistOnPrepareEvent(OnPrepare);
            mediaPlayer.UnRegistOnEndEvent(OnEnd);
            mediaPlayer.UnRegistOnVideoErrorEvent(AmberOnVideoError);
        }
        if (playerSDKDic == null)
        {
            Debug.LogError("PlayerSDK need Init!!");
            return;
        }
        if (!playerSDKDic.ContainsKey(playerSDKEnum))
        {
            Debug.LogError("this Player do not exist!!!");
            return;
        }
        mediaPlayer.Init(playerSDKDic[playerSDKEnum]);
        mediaPlayer.RegistOnPreareEvent(OnPrepare);
        mediaPlayer.RegistOnEndEvent(OnEnd);
        mediaPlayer.RegistOnVideoErrorEvent(AmberOnVideoError);
        // The shader and the camera mask are refreshed after every SDK switch.
        mediaPlayer.SetPlayerMaterialShader();
        SDKEnvironment.Instance.GetHeadEnvironment().SetCameraMask();
    }

    /// <summary>
    /// Builds the five projection strategies and hands each one this window through Init. The null
    /// check keeps this to a single build.
    /// </summary>
    private void InitPlayMode()
    {
        if (playModeDic == null)
        {
            playModeDic = new Dictionary<PlayModeEnum, AbstractPlayMode>();
            playModeDic.Add(PlayModeEnum.Normal, new NormalVideoPlayMode());
            playModeDic.Add(PlayModeEnum.Panorama, new PanoramaVideoPlayMode());
            playModeDic.Add(PlayModeEnum.HalfPanorama, new HalfPanoramaPlayMode());
            playModeDic.Add(PlayModeEnum.FishEye, new FishEyePlayMode());
            playModeDic.Add(PlayModeEnum._8K_Panorama, new HRPlayMode_360());

            foreach (AbstractPlayMode item in playModeDic.Values)
            {
                item.Init(this);
            }
        }
    }

    /// <summary>
    /// Also stores the mode in theatreBusiness.CurrentPlayMode, which DeleteHistory and
    /// OnEpisodeClick read back. The mesh does not change until ApplyPlayMesh runs.
    /// </summary>
    public void ChangePlayMode(PlayModeEnum playMode)
    {
        theatreBusiness.CurrentPlayMode = playMode;
        currentPlayMode = playModeDic[playMode];
    }

    private void InitPlayType()
    {
        if (playTypeDic == null)
        {
            playTypeDic = new Dictionary<PlayTypeEnum, AbstractPlayType>();
            playTypeDic.Add(PlayTypeEnum.TwoD, new TwoDPlayType());
            playTypeDic.Add(PlayTypeEnum.ThreeD_LeftRight, new ThreeDLeftRight());
            playTypeDic.Add(PlayTypeEnum.ThreeD_TopBottom, new ThreeDTopBottom());

            foreach (AbstractPlayType item in playTypeDic.Values)
            {
                item.Init(this);
            }
        }
    }

    /// <summary>
    /// Mirrors ChangePlayMode for the 2D, left-right and top-bottom layouts, writing
    /// theatreBusiness.CurrentPlayType as well.
    /// </summary>
    public void ChangePlayType(PlayTypeEnum playType)
    {
        theatreBusiness.CurrentPlayType = playType;
        currentPlayType = playTypeDic[playType];
    }

    /// <summary>
    /// The play type is given to the mode before SetMesh, so the mesh is built for the current
    /// stereo layout.
    /// </summary>
    public void ApplyPlayMesh()
    {
        currentPlayMode.SetPlayTypeDependence(currentPlayType);
        currentPlayMode.SetMesh();
    }

    /// <summary>
    /// Builds four scale strategies and initialises each with this window.
    /// </summary>
    private void InitPlayScale()
    {
        if (playScaleDic == null)
        {
            playScaleDic = new Dictionary<PlayScaleEnum, AbstractPlayScale>();
            playScaleDic.Add(PlayScaleEnum.Scale_110, new Scale110PlayScale());
            playScaleDic.Add(PlayScaleEnum.Scale_Default, new ScaleDefaultPlayScale());
            playScaleDic.Add(PlayScaleEnum.Scale_90, new Scale90PlayScale());
            playScaleDic.Add(PlayScaleEnum.Scale_80, new Scale80PlayScale());
            foreach (AbstractPlayScale item in playScaleDic.Values)
            {
                item.Init(this);
            }
        }
    }

    /// <summary>
    /// Only selects the strategy. OnPlayScaleClick and ApplyAll follow it with ApplyPlaySize.
    /// </summary>
    private void ChangePlayScale(PlayScaleEnum playScaleEnum)
    {
        currentPlayScale = playScaleDic[playScaleEnum];
    }

    /// <summary>
    /// Builds three aspect-ratio strategies and initialises each with this window.
    /// </summary>
    private void InitPlayRatio()
    {
        if (playRatioDic == null)
        {
            playRatioDic = new Dictionary<PlayRatioEnum, AbstractPlayRatio>();
            playRatioDic.Add(PlayRatioEnum.Default, new RatioDefaultPlayRatio());
            playRatioDic.Add(PlayRatioEnum.Ratio_169, new Ratio169PlayRatio());
            playRatioDic.Add(PlayRatioEnum.Ratio_43, new Ratio43PlayRatio());
            foreach (AbstractPlayRatio item in playRatioDic.Values)
            {
                item.Init(this);
            }
        }
    }

    /// <summary>
    /// Only selects the strategy. OnPlayRatioClick and ApplyAll follow it with ApplyPlaySize.
    /// </summary>
    private void ChangePlayRatio(PlayRatioEnum playRatioEnum)
    {
        currentPlayRatio = playRatioDic[playRatioEnum];
    }

    /// <summary>
    /// Applies the scale first and the ratio second, and always both together, so a change to
    /// either one reapplies the other as well.
    /// </summary>
    public void ApplyPlaySize()
    {
        currentPlayScale.SetScale();
        currentPlayRatio.SetRatio();
    }

    /// <summary>
    /// Maps all 22 PlaySourceEnum values used here to a source strategy. AnalizeVideo looks up
    /// VideoSourceAdapter.currentVideo.sourceEnum in this table, so a new source kind must be added
    /// here.
    /// </summary>
    private void InitPlayerSource()
    {
        if (playSourceDic == null)
        {
            playSourceDic = new Dictionary<PlaySourceEnum, AbstractPlayerSource>();
            playSourceDic.Add(PlaySourceEnum.None, new NonePlayerSource());
            playSourceDic.Add(PlaySourceEnum.Movie, new MoviePlayerSource());
            playSourceDic.Add(PlaySourceEnum.TV, new TVPlayerSource());
            playSourceDic.Add(PlaySourceEnum.Local, new LocalPlayerSource());
            playSourceDic.Add(PlaySourceEnum.Live, new LivePlayerSource());
            playSourceDic.Add(PlaySourceEnum.Online, new OnlinePlayerSource());
            playSourceDic.Add(PlaySourceEnum.Download, new DownloadPlayerSource());
            playSourceDic.Add(PlaySourceEnum._8KLocal, new HRLocalPlayerSource());
            playSourceDic.Add(PlaySourceEnum._8K, new HRPlayerSource());
            playSourceDic.Add(PlaySourceEnum.MatchUndefine, new LivingMatchAndShowUndefinedPlayerSource());
            playSourceDic.Add(PlaySourceEnum.MatchNormal, new LivingMatchAndShowNormalPlayerSource());
            playSourceDic.Add(PlaySourceEnum.MatchLive, new LivingMatchAndShowLivePlayerSource());
            playSourceDic.Add(PlaySourceEnum.TVChannelUndefine, new TVChannelUndefinePlayerSource());
            playSourceDic.Add(PlaySourceEnum.TVChannelNormal, new TVChannelNormalPlayerSource());
            playSourceDic.Add(PlaySourceEnum.TVChannelLive, new TVChannelLivePlayerSource());
            playSourceDic.Add(PlaySourceEnum.DownOnline, new DownOnlinePlayerSource());
            playSourceDic.Add(PlaySourceEnum.DownOnlineMovie, new DownOnlineMoviePlayerSource());
            playSourceDic.Add(PlaySourceEnum.DownOnlineTV, new DownOnlineTVPlayerSource());
            playSourceDic.Add(PlaySourceEnum.DownAssetsOnline, new DownAssetsOnlinePlayerSource());
            playSourceDic.Add(PlaySourceEnum.DownTV, new DownloadTVPlayerSource());
            playSourceDic.Add(PlaySourceEnum.DownMovie, new DownloadMoviePlayerSource());
            playSourceDic.Add(PlaySourceEnum.BrasaTor8k, new Svr8KPlayerSource());
            foreach (AbstractPlayerSource item in playSourceDic.Values)
            {
                item.Init(this);
            }
        }
    }

    /// <summary>
    /// Unlike the mode and type setters, this calls SwitchPlayer on the new source immediately
    /// after selecting it.
    /// </summary>
    public void ChangePlayerSource(PlaySourceEnum playSource)
    {
        currentPlayerSource = playSourceDic[playSource];
        currentPlayerSource.SwitchPlayer();
    }

    /// <summary>
    /// The current source is asked for its stream first, then sets its UI.
    /// </summary>
    public void ApplyPlaySource()
    {
        currentPlayerSource.RequestCurrentSource();
        currentPlayerSource.SetUI();
    }

    /// <summary>
    /// Refreshes the UI of the current source without making a new request. The content-info
    /// callbacks use it.
    /// </summary>
    public void ApplyPlaySourceUI()
    {
        currentPlayerSource.SetUI();
    }

    public void ApplyNextPlaySource()
    {
        currentPlayerSource.GetNextSource();
    }

    /// <summary>
    /// Builds the Normal and Seek pre-treatments, each initialised with this window.
    /// </summary>
    private void InitPlayPreTreat()
    {
        if (playPreTreatDic == null)
        {
            playPreTreatDic = new Dictionary<PreTreatTypeEnum, AbstractPlayPreTreat>();
            playPreTreatDic.Add(PreTreatTypeEnum.Normal, new NormalPreTreat());
            playPreTreatDic.Add(PreTreatTypeEnum.Seek, new SeekPreTreat());
            foreach (AbstractPlayPreTreat item in playPreTreatDic.Values)
            {
                item.Init(this);
            }
        }
    }

    /// <summary>
    /// AnalizeVideo and OnResulutionClick select Seek. In this class only ResetToDefault selects
    /// Normal again.
    /// </summary>
    public void ChangePlayPreTreat(PreTreatTypeEnum preTreatTypeEnum)
    {
        currentPlayPreTreat = playPreTreatDic[preTreatTypeEnum];
    }

    /// <summary>
    /// The pre-treatment receives the current player source before Seek runs, so it must be called
    /// after ChangePlayerSource.
    /// </summary>
    public void ApplyPlayPreTreatSeek()
    {
        currentPlayPreTreat.SetvideoPlayerSourceDependence(currentPlayerSource);
        currentPlayPreTreat.Seek();
    }

    /// <summary>
    /// Four UI states: show, hide, lock and vip. Seek, Play and OnLockButtonClick switch between
    /// them.
    /// </summary>
    private void InitVideoUIStateMachineDic()
    {
        if (videoUIStateDic == null)
        {
            videoUIStateDic = new Dictionary<VideoUIStateEnum, IState<TheatreWindow>>();
            videoUIStateDic.Add(VideoUIStateEnum.show, new ShowVideoUIState());
            videoUIStateDic.Add(VideoUIStateEnum.hide, new HideVideoUIState());
            videoUIStateDic.Add(VideoUIStateEnum.@lock, new LockVideoUIState());
            videoUIStateDic.Add(VideoUIStateEnum.vip, new NeedVipUIState());
        }
        if (videoUIStateMachine == null)
        {
            videoUIStateMachine = new VideoUIStateMachine();
        }
    }

    public void ChangeVideoUIState(VideoUIStateEnum videoUIState)
    {
        videoUIStateMachine.ChangeState(videoUIState);
    }

    /// <summary>
    /// Three play states carry statistic callbacks: loading reports buffering, playing reports load
    /// time, and end reports the end of play. Prepare and pause carry none.
    /// </summary>
    private void InitVideoPlayStateMachineDic()
    {
        if (videoPlayStateDic == null)
        {
            videoPlayStateDic = new Dictionary<VideoPlayStateEnum, IState<TheatreWindow>>();
            videoPlayStateDic.Add(VideoPlayStateEnum.prepare, new PreparePlayState());
            LoadingState loading = new LoadingState();
            loading.LoadingAction = AmberOnVideoNatureBuffer;
            videoPlayStateDic.Add(VideoPlayStateEnum.loading, loading);
            PlayingPlayState playing = new PlayingPlayState();
            playing.PlayingAction = AmberOnVideoLoadAction;
            videoPlayStateDic.Add(VideoPlayStateEnum.playing, playing);
            videoPlayStateDic.Add(VideoPlayStateEnum.pause, new PausePlayState());
            EndPlayState endPlayState = new EndPlayState();
            endPlayState.EndPlayAction = AmberOnEndPlayAction;
            videoPlayStateDic.Add(VideoPlayStateEnum.end, endPlayState);
        }
        if (videoPlayStateMachine == null)
        {
            videoPlayStateMachine = new VideoPlayStateMachine();
        }
    }

    /// <summary>
    /// The enum is recorded before the machine changes state, so anything reading
    /// currentVideoPlayStateEnum during the transition already sees the new value.
    /// </summary>
    public void ChangeVideoPlayState(VideoPlayStateEnum videoPlayStateEnum)
    {
        currentVideoPlayStateEnum = videoPlayStateEnum;
        videoPlayStateMachine.ChangeState(videoPlayStateEnum);
    }

    /// <summary>
    /// Runs every Apply step in the order mesh, size, source, seek. The seek step needs the source
    /// that ApplyPlaySource has just requested from.
    /// </summary>
    public void ApplyAll()
    {
        ApplyPlayMesh();
        ApplyPlaySize();
        ApplyPlaySource();
        ApplyPlayPreTreatSeek();
    }

    #endregion

    #region 行为逻辑
    /// <summary>
    /// Per-frame driver. It advances the UI machine, updates the player's time bookkeeping around
    /// the play machine's Breathe, syncs the seek bar, and checks two end-of-video conditions.
    /// </summary>
    void Update()
    {
        if (videoUIStateMachine != null)
        {
            videoUIStateMachine.Breathe();
        }

        // notNetPointTime is updated only while the network is reachable, so after a drop it keeps
        // the last position seen online. OnWifiChange(false) copies it into breakPointTime.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            mediaPlayer.notNetPointTime = mediaPlayer.GetCurrentTime();
        }
        // mCurrentPlayTime is set before Breathe and mLastPlayTime only after it. While the play
        // machine breathes, mLastPlayTime still holds the previous frame's value.
        mediaPlayer.mCurrentPlayTime = mediaPlayer.GetCurrentTime();
        if (videoPlayStateMachine != null)
        {
            videoPlayStateMachine.Breathe();
        }
        mediaPlayer.mLastPlayTime = mediaPlayer.mCurrentPlayTime;
        videoControllerBar.OnPlayerSliderSeek();
        // A full slider while playing, with a positive current time, counts as the end of the
        // video, but only TV channel sources (live or normal) act on it, through OnEnd.
        if (videoControllerBar.playTimeSlider.value >= 1.0f && currentVideoPlayStateEnum == VideoPlayStateEnum.playing && mediaPlayer.GetCurrentTime() > 0)
        {
            Debug.Log($"NXP do End ,status is {currentVideoPlayStateEnum},totlatime :{mediaPlayer.GetTotalTime()},curTime : {mediaPlayer.GetCurrentTime()}");
            if (VideoSourceAdapter.currentVideo.sourceEnum == PlaySourceEnum.TVChannelLive || VideoSourceAdapter.currentVideo.sourceEnum == PlaySourceEnum.TVChannelNormal)
            {
                OnEnd();
            }
        }
        // While loading with a known total, the current time divided by 1000 and rounded up is
        // compared with the total divided by 1000 and rounded down. If the current value reaches
        // the total, history is cleared and the state moves to end.
        if (mediaPlayer.GetTotalTime() > 0 && currentVideoPlayStateEnum == VideoPlayStateEnum.loading && Math.Ceiling(mediaPlayer.GetCurrentTime() / 1000) >= Math.Floor(mediaPlayer.GetTotalTime() / 1000))
        {
            Debug.Log($"NXP do DelHistory ");
            DeleteHistory();
            ChangeVideoPlayState(VideoPlayStateEnum.end);
        }
    }

    /// <summary>
    /// Clears resume data for the finished video. Without a secondary token it does nothing. Local
    /// sources store position 0 in the local database; the others delete their server history
    /// entry.
    /// </summary>
    private void DeleteHistory()
    {
        if (loginBusiness.SecondaryToken == null)
        {
            return;
        }
        if (currentPlayerSource is LocalPlayerSource)
        {
            localDataBusiness.UploadLocalVideoToDatabase(VideoSourceAdapter.currentVideo.url, 0, theatreBusiness.CurrentPlayMode, theatreBusiness.CurrentPlayType);
        }
        else
        {
            historyBusiness.DeleteHistoryData(VideoSourceAdapter.currentVideo.contId.ToString(), VideoSourceAdapter.currentVideo.name, VideoSourceAdapter.currentVideo.assetId, "0");
        }
        // -1 is the "no resume position" value that AnalizeVideo checks, so the next play starts
        // from the beginning.
        VideoSourceAdapter.currentVideo.seekTime = -1;
        mediaPlayer.breakPointTime = 0;
    }

    /// <summary>
    /// Variant of AnalizeVideo that shows the light-beam animation first and requests the source
    /// only when the animation calls back. Start uses it. Unlike AnalizeVideo, it does not stop
    /// running coroutines.
    /// </summary>
    public void ShowLightBeamBeforeAnalizeVideo()
    {
        ChangeVideoPlayState(VideoPlayStateEnum.prepare);
        VideoSource videoSource = VideoSourceAdapter.currentVideo;
        if (videoSource == null)
        {
            Debug.Log("Do not have Video Source To Analize!!!");
            return;
        }

        Debug.Log($"AnalizeVideo:{videoSource.sourceEnum} seekTime:{videoSource.seekTime}");
        ChangePlayerSource(videoSource.sourceEnum);
        // A seekTime other than -1 is stored as the player's next seek, and the Seek pre-treatment
        // is selected so playback resumes there.
        if (videoSource.seekTime != -1)
        {
            mediaPlayer.nextSeekTime = videoSource.seekTime;
            ChangePlayPreTreat(PreTreatTypeEnum.Seek);
        }
        currentPlayerSource.SetUI();
        currentPlayerSource.ShowLightBeam(() =>
        {
            currentPlayerSource.RequestCurrentSource();
        });
    }

    /// <summary>
    /// Central entry for playing VideoSourceAdapter.currentVideo. StopAllCoroutines cancels a
    /// pending IsPause, and the state is reset to prepare before the source is chosen and asked for
    /// its stream. Most click handlers store a new source and then call this.
    /// </summary>
    public void AnalizeVideo()
    {
        StopAllCoroutines();
        ChangeVideoPlayState(VideoPlayStateEnum.prepare);
        VideoSource videoSource = VideoSourceAdapter.currentVideo;
        if (videoSource == null)
        {
            Debug.Log("Do not have Video Source To Analize!!!");
            return;
        }

        Debug.Log($"AnalizeVideo:{videoSource.sourceEnum} seekTime:{videoSource.seekTime}");
        ChangePlayerSource(videoSource.sourceEnum);
        if (videoSource.seekTime != -1)
        {
            mediaPlayer.nextSeekTime = videoSource.seekTime;
            ChangePlayPreTreat(PreTreatTypeEnum.Seek);
        }
        ApplyPlaySource();
    }

    public void PlayVideo(string url)
    {
        mediaPlayer.Load(url);
    }

    /// <summary>
    /// If the target is at or beyond the total, it is moved back 1000 units; for example, a total
    /// of 90000 and a target of 90000 gives 89000. Targets above 360001 check the trial type and,
    /// for privilege or vip, switch to the vip UI without seeking.
    /// </summary>
    public void Seek(float seekTime)
    {
        if (seekTime >= mediaPlayer.GetTotalTime())
        {
            seekTime -= 1000;
        }
        if (seekTime > 360001f)
        {
            TrialType trialType = theatreBusiness.IsNeedToShowVipNotification();
            if (trialType == TrialType.privilege || trialType == TrialType.vip)
            {
                ChangeVideoUIState(VideoUIStateEnum.vip);
                return;
            }
        }
        mediaPlayer.Seek(seekTime);
    }

    public void SeekLive(long seekTime)
    {
        mediaPlayer.LoadLive(seekTime);
    }

    /// <summary>
    /// Both branches play, cancel any pending IsPause and enter playing. Above 360001 the current
    /// position is also stored as the video's seek time, and for privilege or vip trials the vip UI
    /// is shown before playback resumes.
    /// </summary>
    public void Play()
    {
        float seekTime = mediaPlayer.GetCurrentTime();
        if (seekTime > 360001f)
        {
            TrialType trialType = theatreBusiness.IsNeedToShowVipNotification();
            if (trialType == TrialType.privilege || trialType == TrialType.vip)
            {
                VideoSourceAdapter.GetCurrentVideo().SetSeekTime((int)seekTime);
                ChangeVideoUIState(VideoUIStateEnum.vip);
            }
            mediaPlayer.Play();
            // StopCoroutine by name only stops coroutines that were started by name, which is why
            // Pause starts IsPause with a string.
            StopCoroutine("IsPause");
            ChangeVideoPlayState(VideoPlayStateEnum.playing);
            return;
        }

        Debug.Log("PLR MediaPlayer Play");
        mediaPlayer.Play();
        StopCoroutine("IsPause");
        ChangeVideoPlayState(VideoPlayStateEnum.playing);
    }

    /// <summary>
    /// The pause is deferred. IsPause waits until the state is playing, so a pause requested during
    /// prepare or loading takes effect once playback starts, unless Play or AnalizeVideo cancels it
    /// first.
    /// </summary>
    public void Pause()
    {
        StopCoroutine("IsPause");
        StartCoroutine("IsPause");
    }

    private IEnumerator IsPause()
    {
        yield return new WaitUntil(() => currentVideoPlayStateEnum == VideoPlayStateEnum.playing);
        Debug.Log("PLR MediaPlayer Pause");
        mediaPlayer.Pause();
        ChangeVideoPlayState(VideoPlayStateEnum.pause);
    }

    /// <summary>
    /// History is uploaded before the window stack pops, while the current source still describes
    /// the video being left.
    /// </summary>
    private void ReturnToPreviousPage()
    {
        UpdateHistory();
        WindowManager.Instance.ReturnToPrevious();
    }

    /// <summary>
    /// Unity sends this when the application is paused or resumed. Each time, the current source
    /// uploads its history.
    /// </summary>
    private void OnApplicationPause()
    {
        UpdateHistory();
    }

    private void UpdateHistory()
    {
        currentPlayerSource.UploadHistory();
    }

    #endregion

    #region 事件处理
    /// <summary>
    /// Waits 1.5 s after a reconnect before asking the current source to reconnect.
    /// </summary>
    IEnumerator WaitSecond()
    {
        yield return new WaitForSeconds(1.5f);
        currentPlayerSource.WifiReconnect();
    }

    /// <summary>
    /// On connect, reconnection is delayed through WaitSecond. On disconnect, the last position
    /// seen online becomes the break point to resume from.
    /// </summary>
    private void OnWifiChange(bool isConnect)
    {
        if (isConnect)
        {
            StartCoroutine(WaitSecond());
        }
        else
        {
            mediaPlayer.breakPointTime = mediaPlayer.notNetPointTime;
        }
    }

    private void OnStartDownloadVideo(string name)
    {
        WindowManager.Instance.ShowToast($"{name} 开始下载...");
    }

    /// <summary>
    /// Public variant of OnMatchAndShowGetMgdbIdInfo. It rejects programmes that have not started
    /// yet, then updates the existing current video in place (source kind by live check, start and
    /// end time) rather than creating a new one, and does not set the content id.
    /// </summary>
    public void OnGetMatchMgdbIdInfo(MgdbIdInfo mgdbIdInfo)
    {
        if (CommonUtils.GetTimeStampMiliseconds() < mgdbIdInfo.startTime)
        {
            WindowManager.Instance.ShowToast("该节目未开始");
            return;
        }
        bool isLiving = livingBusiness.CheckIsLiving(mgdbIdInfo);
        VideoSourceAdapter.currentVideo.SetSourceEnum(isLiving ? PlaySourceEnum.MatchLive : PlaySourceEnum.MatchNormal).SetStartTime(mgdbIdInfo.startTime).SetEndTime(mgdbIdInfo.endTime);
        // Recommendations for the side page are requested with the programme id and its end time
        // converted to a DateTime. The result arrives in OnGetLivingRecommendContainerData.
        livingBusiness.GetLivingRecommendData(OnGetLivingRecommendContainerData, mgdbIdInfo.mgdbId, CommonUtils.ParseMilisecondsTimeStampToDateTime(mgdbIdInfo.endTime));
        // AnalizeVideo selects the same source again from currentVideo.sourceEnum, so SwitchPlayer
        // runs twice on this path.
        ChangePlayerSource(VideoSourceAdapter.currentVideo.sourceEnum);
        AnalizeVideo();
    }

    /// <summary>
    /// Only the two tab names in the switch trigger a fetch. Any other name is ignored.
    /// </summary>
    private void OnMatchAndShowTabClick(string tabName)
    {
        switch (tabName)
        {
            case "直击赛场":
                livingBusiness.GetMatchListData(OnGetMatchList);
                break;
            case "LIVE现场":
                livingBusiness.GetLivingShowData(OnGetLivingShowList);
                break;
        }
    }

    private void OnGetMatchList(List<MgdbIdInfo> matchList)
    {
        Debug.Log("PLRRR SetMatchDataList");
        livingMatchAndShowPage.SetMatchDataList(matchList);
    }

    private void OnGetLivingShowList(List<LivingShowPostData> livingShowList)
    {
        livingMatchAndShowPage.SetLivieShowDataList(livingShowList);
    }

    /// <summary>
    /// Match and live-show items resolve the clicked id first. Playback starts in
    /// OnMatchAndShowGetMgdbIdInfo once full details arrive.
    /// </summary>
    private void OnMatchItemClick(MgdbIdInfo data)
    {
        Debug.Log("OnMatchItemClick:" + data.mgdbId + " " + data.title);
        livingBusiness.GetMgdbIdInfoData(data.mgdbId, OnMatchAndShowGetMgdbIdInfo);
    }

    private void OnLiveShowItemClick(MgdbIdInfo data)
    {
        Debug.Log("OnShowItemClick:" + data.mgdbId + " " + data.title);
        livingBusiness.GetMgdbIdInfoData(data.mgdbId, OnMatchAndShowGetMgdbIdInfo);
    }

    /// <summary>
    /// Same flow as OnGetMatchMgdbIdInfo, but it also copies pId into the current video's content
    /// id.
    /// </summary>
    private void OnMatchAndShowGetMgdbIdInfo(MgdbIdInfo mgdbIdInfo)
    {
        if (CommonUtils.GetTimeStampMiliseconds() < mgdbIdInfo.startTime)
        {
            WindowManager.Instance.ShowToast("该节目未开始");
            return;
        }
        bool isLiving = livingBusiness.CheckIsLiving(mgdbIdInfo);
        VideoSourceAdapter.currentVideo.SetSourceEnum(isLiving ? PlaySourceEnum.MatchLive : PlaySourceEnum.MatchNormal).SetContId(mgdbIdInfo.pId).SetStartTime(mgdbIdInfo.startTime).SetEndTime(mgdbIdInfo.endTime);
        livingBusiness.GetLivingRecommendData(OnGetLivingRecommendContainerData, mgdbIdInfo.mgdbId, CommonUtils.ParseMilisecondsTimeStampToDateTime(mgdbIdInfo.endTime));
        ChangePlayerSource(VideoSourceAdapter.currentVideo.sourceEnum);
        AnalizeVideo();
    }

    private void OnGetLivingRecommendContainerData(LivingRecommendContainerData livingRecommendContainerData)
    {

        livingRecommendPage.SetLivingRecommendContainerData(livingRecommendContainerData);
    }

    /// <summary>
    /// Reads the lists already cached in CurrentLivingRecommendContainerData; no request is made.
    /// An unknown tab enum does nothing.
    /// </summary>
    private void OnRecommendTabClick(LivingRecommendTabData tabData)
    {
        switch (tabData.tabEnum)
        {
            case LivingRecommandTypeEnum.recommand:
                livingRecommendPage.SetLivingRecommendDataList(livingBusiness.CurrentLivingRecommendContainerData.livingRecommendDataList);
                break;
            case LivingRecommandTypeEnum.explanation:
                livingRecommendPage.SetLivingExplanationDataList(livingBusiness.CurrentLivingRecommendContainerData.livingExplanationDataList);
                break;
            case LivingRecommandTypeEnum.commentary:
                livingRecommendPage.SetLivingCommentaryDataList(livingBusiness.CurrentLivingRecommendContainerData.livingCommentaryDataList);
                break;
        }
    }

    /// <summary>
    /// Starts a recommended item as a new source once its start time has passed: live if the
    /// current time is inside its window, otherwise a replay. Unlike the explanation and commentary
    /// handlers, it does not store start and end times.
    /// </summary>
    private void OnRecommendItemClick(LivingRecommendData livingRecommendData)
    {
        if (CommonUtils.GetTimeStampMiliseconds() < livingRecommendData.startTime)
        {
            WindowManager.Instance.ShowToast("即将开始");
            return;
        }
        bool isLiving = livingBusiness.CheckIsLiving(livingRecommendData.startTime, livingRecommendData.endTime);
        Debug.Log("livingRecommendData.pID" + livingRecommendData.pID);
        VideoSourceAdapter.Create().SetContId(livingRecommendData.pID).SetMgdbId(livingRecommendData.mgdbId).SetName(livingRecommendData.name).SetSourceEnum(isLiving ? PlaySourceEnum.MatchLive : PlaySourceEnum.MatchNormal).Save();
        AnalizeVideo();
    }

    /// <summary>
    /// Creates and saves a new source with id, name, programme id, source kind and time window,
    /// then analyses it. Programmes that have not started only show a toast.
    /// </summary>
    private void OnExplanationItemClick(LivingExplanationData livingExplanationData)
    {
        if (CommonUtils.GetTimeStampMiliseconds() < livingExplanationData.startTime)
        {
            WindowManager.Instance.ShowToast("即将开始");
            return;
        }
        bool isLiving = livingBusiness.CheckIsLiving(livingExplanationData.startTime, livingExplanationData.endTime);
        VideoSourceAdapter.Create().SetContId(livingExplanationData.pID).SetName(livingExplanationData.name).SetMgdbId(livingExplanationData.mgdbId).SetSourceEnum(isLiving ? PlaySourceEnum.MatchLive : PlaySourceEnum.MatchNormal).SetStartTime(livingExplanationData.startTime).SetEndTime(livingExplanationData.endTime).Save();
        AnalizeVideo();
    }

    /// <summary>
    /// Same flow as OnExplanationItemClick, for commentary entries.
    /// </summary>
    private void OnCommentaryItemClick(LivingCommentaryData livingCommentaryData)
    {
        if (CommonUtils.GetTimeStampMiliseconds() < livingCommentaryData.startTime)
        {
            WindowManager.Instance.ShowToast("即将开始");
            return;
        }
        bool isLiving = livingBusiness.CheckIsLiving(livingCommentaryData.startTime, livingCommentaryData.endTime);
        VideoSourceAdapter.Create().SetContId(livingCommentaryData.pID).SetName(livingCommentaryData.name).SetMgdbId(livingCommentaryData.mgdbId).SetSourceEnum(isLiving ? PlaySourceEnum.MatchLive : PlaySourceEnum.MatchNormal).SetStartTime(livingCommentaryData.startTime).SetEndTime(livingCommentaryData.endTime).Save();
        AnalizeVideo();
    }

    /// <summary>
    /// Public callback. Only the station list is used; vomsId and the channel list are ignored.
    /// </summary>
    public void OnGetTVStationLiveData(string vomsId, List<TVStationLiveData> tvStationLiveData, List<TVStationChannelData> tvStationChannelData)
    {
        livingChangeChannelPage.SetLivingLiveDataList(tvStationLiveData);
    }

    /// <summary>
    /// Fetching a station's channels sends the result to OnGetTVStationChannelData, which fills the
    /// channel list.
    /// </summary>
    private void OnLivingLiveTabClick(TVStationLiveData data)
    {
        livingBusiness.GetChannelListData(OnGetTVStationChannelData, data);
    }

    private void OnGetTVStationChannelData(string vomsId, List<TVStationLiveData> tvStationLiveDataList, List<TVStationChannelData> tvStationChannelDataList)
    {
        livingChangeChannelPage.SetLivingChannelDataList(tvStationChannelDataList);
    }

    /// <summary>
    /// Clicking the channel that is already playing does nothing. Any other channel is stored as a
    /// live TV source and analysed at once.
    /// </summary>
    private void OnLivingChannelItemClick(TVStationChannelData data)
    {
        if (data.pID != VideoSourceAdapter.currentVideo.contId)
        {
            Debug.LogError("OnLivingChannelItemClick" + data.name + data.pID);
            VideoSourceAdapter.Create().SetContId(data.pID).SetName(data.name).SetSourceEnum(PlaySourceEnum.TVChannelLive).Save();
            AnalizeVideo();
        }
    }

    /// <summary>
    /// Plays the first programme whose time window contains the current time and stops searching
    /// there. If none matches, including for an empty list, only a toast is shown. GetNextSource
    /// uses this as its fallback.
    /// </summary>
    public void OnGetTodayProgramData(List<TVStationProgramData> dataList)
    {
        bool isLiving = false;
        foreach (TVStationProgramData item in dataList)
        {
            if (livingBusiness.CheckIsLiving(item.startTime, item.endTime))
            {
                isLiving = true;
                VideoSourceAdapter.Create().SetContId(item.pID).SetName(item.contName).SetSourceEnum(PlaySourceEnum.TVChannelLive).SetStartTime(item.startTime).SetEndTime(item.endTime).Save();
                AnalizeVideo();
                break;
            }
        }
        if (!isLiving)
        {
            WindowManager.Instance.ShowToast("未找到当前时段直播节目,请选择回放节目");
        }
    }

    /// <summary>
    /// Paging buttons are re-enabled first, then disabled again if the chosen date needs VIP access
    /// and the user is not logged in. In that case no data is requested.
    /// </summary>
    private void OnProgramDataTabClick(TVStationProgramDateData data)
    {
        livingProgramPage.marqueeGroup.pageDownButton.interactable = true;
        livingProgramPage.marqueeGroup.pageUpButton.interactable = true;
        if (livingBusiness.CheckDataNeedVip(data.dateTime) && !loginBusiness.IsLogin)
        {
            WindowManager.Instance.ShowToast("用户未登录");
            livingProgramPage.marqueeGroup.pageDownButton.interactable = false;
            livingProgramPage.marqueeGroup.pageUpButton.interactable = false;
            return;
        }
        livingBusiness.GetProgramListData(OnProgramDataListCallback, data.dateTime);
    }

    private void OnProgramDataListCallback(List<TVStationProgramData> dataList)
    {
        Debug.Log("PLRRRR OnProgramDataListCallback:" + dataList.Count);
        livingProgramPage.SetProgramData(dataList);
    }

    /// <summary>
    /// A programme that has already started is stored as live if the current time is inside its
    /// window, otherwise as a normal replay, and then analysed. GetNextSource reuses this to move
    /// to the following programme.
    /// </summary>
    private void OnProgramItemClick(TVStationProgramData data)
    {

        if (CommonUtils.GetTimeStampMiliseconds() < data.startTime)
        {
            WindowManager.Instance.ShowToast("即将开始");
            return;
        }
        Debug.Log("OnProgram item Click " + data.contName + " " + data.pID);
        bool isLiving = livingBusiness.CheckIsLiving(data.startTime, data.endTime);
        VideoSourceAdapter.Create().SetContId(data.pID).SetName(data.contName).SetSourceEnum(isLiving ? PlaySourceEnum.TVChannelLive : PlaySourceEnum.TVChannelNormal).SetStartTime(data.startTime).SetEndTime(data.endTime).Save();
        AnalizeVideo();
    }

    /// <summary>
    /// Analyses the current video again unchanged. The source strategy decides how it rejoins the
    /// live stream.
    /// </summary>
    private void OnReturnToLiveClick()
    {
        AnalizeVideo();
    }

    /// <summary>
    /// The controller bar's download uses the business's own failure handler and no series data;
    /// the TV variant below passes both from the detail page.
    /// </summary>
    private void OnDownloadButtonClick(string rateType)
    {
        theatreBusiness.GetDownloadData(rateType, theatreBusiness.OnFailloadVideo, null);
    }

    private void OnDownloadTVButtonClick(string rateType, IndexSeriesData indexSeriesData, Action<string> failCallback)
    {
        theatreBusiness.GetDownloadData(rateType, failCallback, indexSeriesData);
    }

    /// <summary>
    /// Content info selects the current video's source again and refreshes its UI without a new
    /// stream request, then fills the detail page.
    /// </summary>
    private void OnGetContentInfoData(ContentInfoData data)
    {
        VideoSource videoSource = VideoSourceAdapter.currentVideo;
        ChangePlayerSource(videoSource.sourceEnum);
        ApplyPlaySourceUI();
        videoDetailPage.SetContentInfoData(data);
    }

    private void OnGetDownloadContentInfoData(ContentInfoData data)
    {
        VideoSource videoSource = VideoSourceAdapter.currentVideo;
        ChangePlayerSource(videoSource.sourceEnum);
        ApplyPlaySourceUI();
        videoDetailPage.SetDownloadContentInfoData(data);
    }

    /// <summary>
    /// Source kind depends on a finished download task for the episode name: no task gives TV, a
    /// task with isFromDownload gives DownTV, and a task otherwise gives DownOnlineTV. The task's
    /// file path becomes the URL, and the current mode and type are carried over to the new source.
    /// </summary>
    private void OnEpisodeClick(SeriesData data, bool isFromDownload = false)
    {
        FileDownloadTask task = theatreBusiness.OnCheckVideoExist(data.name);
        PlaySourceEnum type = task == null ? PlaySourceEnum.TV : isFromDownload ? PlaySourceEnum.DownTV : PlaySourceEnum.DownOnlineTV;
        string localUrl = task == null ? null : task.videoPath;
        Debug.Log("ContId  " + data.contId + data.name + localUrl);
        VideoSourceAdapter.Create().SetContId(data.contId).SetAssetId(data.assetId).SetPictrue(data.picture_H_low).SetName(data.name).SetSourceEnum(type).SetMode(theatreBusiness.CurrentPlayMode).SetPlayType(theatreBusiness.CurrentPlayType).SetUrl(localUrl).Save();
        AnalizeVideo();
    }

    /// <summary>
    /// History for the outgoing video is uploaded before the new source replaces it. A programme
    /// type of "LIVE" selects the Live source, anything else Movie.
    /// </summary>
    private void OnMovieRecommendItemClick(PortalContentVO data)
    {
        UpdateHistory();
        VideoSourceAdapter.Create().SetContId(data.pID).SetAssetId(data.assetID).SetName(data.name).SetSourceEnum(data.programTypeV2 == "LIVE"? PlaySourceEnum.Live:PlaySourceEnum.Movie).Save();
        AnalizeVideo();
    }

    private void OnBackButtonClick()
    {
        // The launcher's back goes through its input manager; the app returns to the previous page.
        if (WindowManager.Instance.IsLauncherMode)
        {
            SingletonMono<LormeroInputManager>.Instance.HandleBackKey(true);
        }
        else
        {
            ReturnToPreviousPage();
        }
        // The end-of-play statistic is sent on both back paths, after navigation has been
        // triggered.
        AmberOnEndPlayAction();
    }

    /// <summary>
    /// Changing resolution keeps the position: the current time becomes the next seek, Seek
    /// pre-treatment is selected and the state returns to prepare before the new URL is requested.
    /// The rate enum is sent as its integer text, and the flag makes OnGetPlayUrlData show a
    /// success toast.
    /// </summary>
    public void OnResulutionClick(SeriesPlayRateData data)
    {
        mediaPlayer.nextSeekTime = mediaPlayer.GetCurrentTime();
        ChangePlayPreTreat(PreTreatTypeEnum.Seek);
        ChangeVideoPlayState(VideoPlayStateEnum.prepare);
        theatreBusiness.GetPlayUrl(((int)data.rateType).ToString());
        isResulutionClick = true;
    }

    private void OnPlayButtonClick()
    {
        Play();
    }

    private void OnPauseButtonClick()
    {
        Pause();
    }

    /// <summary>
    /// The lock state is applied at the end of the frame, after the current frame's rendering has
    /// finished.
    /// </summary>
    private void OnLockButtonClick()
    {
        StartCoroutine(WaitChangLock());
    }

    IEnumerator WaitChangLock()
    {
        yield return new WaitForEndOfFrame();
        ChangeVideoUIState(VideoUIStateEnum.@lock);
    }

    /// <summary>
    /// Mode and type clicks rebuild the mesh immediately. Both setters also update theatreBusiness.
    /// </summary>
    private void OnPlayModeClick(PlayModeEnum playModeEnum)
    {
        ChangePlayMode(playModeEnum);
        ApplyPlayMesh();
    }

    private void OnPlayTypeClick(PlayTypeEnum playTypeEnum)
    {
        ChangePlayType(playTypeEnum);
        ApplyPlayMesh();
    }


    private void OnPlayRatioClick(PlayRatioEnum playRatioEnum)
    {
        ChangePlayRatio(playRatioEnum);
        ApplyPlaySize();
    }

    private void OnPlayScaleClick(PlayScaleEnum playScaleEnum)
    {
        ChangePlayScale(playScaleEnum);
        ApplyPlaySize();
    }

    /// <summary>
    /// The slider value is a fraction of the total; for example, 0.25 of a total of 200000 gives
    /// willSeekTime 50000. The seek itself is passed to the current source as the raw fraction, and
    /// the source then updates the seek bar.
    /// </summary>
    private void OnPlayerTimeSliderEndDrag(float value)
    {
        float totalTime = mediaPlayer.GetTotalTime();
        float seekTime = value * totalTime;
        willSeekTime = seekTime;
        Debug.Log("PLR Start Seek" + seekTime);
        videoControllerBar.SetVideoCurrentTime(currentPlayerSource.GetSeekBarCurrentTime());
        if (currentPlayerSource != null)
        {
            currentPlayerSource.Seek(value);
            currentPlayerSource.SetSeekBarValue();
        }
    }

    /// <summary>
    /// Handles a new play URL. The URL's play type maps to a projection mode and stereo layout, the
    /// mesh is rebuilt, the URL is loaded, statistics are sent, and the resolution UI, rate tip and
    /// trial toasts are updated.
    /// </summary>
    private void OnGetPlayUrlData(SeriesPlayData seriesPlayData)
    {
        SeriesPlayData.PlayType playType = seriesPlayData.playType;
        switch (playType)
        {
            case SeriesPlayData.PlayType._2D:
                ChangePlayMode(PlayModeEnum.Normal);
                ChangePlayType(PlayTypeEnum.TwoD);
                GetCurrentVideo(PlayModeEnum.Normal, PlayTypeEnum.TwoD);
                break;
            case SeriesPlayData.PlayType._3DLeftRight:
                ChangePlayMode(PlayModeEnum.Normal);
                ChangePlayType(PlayTypeEnum.ThreeD_LeftRight);
                GetCurrentVideo(PlayModeEnum.Normal, PlayTypeEnum.ThreeD_LeftRight);
                break;
            case SeriesPlayData.PlayType._3DTopBottom:
                ChangePlayMode(PlayModeEnum.Normal);
                ChangePlayType(PlayTypeEnum.ThreeD_TopBottom);
                GetCurrentVideo(PlayModeEnum.Normal, PlayTypeEnum.ThreeD_TopBottom);
                break;
            case SeriesPlayData.PlayType._Pano:
                ChangePlayMode(PlayModeEnum.Panorama);
                ChangePlayType(PlayTypeEnum.TwoD);
                GetCurrentVideo(PlayModeEnum.Panorama, PlayTypeEnum.TwoD);
                break;
            case SeriesPlayData.PlayType._PanoLeftRight:
                ChangePlayMode(PlayModeEnum.Panorama);
                ChangePlayType(PlayTypeEnum.ThreeD_LeftRight);
                GetCurrentVideo(PlayModeEnum.Panorama, PlayTypeEnum.ThreeD_LeftRight);
                break;
            case SeriesPlayData.PlayType._PanoTopBottom:
                ChangePlayMode(PlayModeEnum.Panorama);
                ChangePlayType(PlayTypeEnum.ThreeD_TopBottom);
                GetCurrentVideo(PlayModeEnum.Panorama, PlayTypeEnum.ThreeD_TopBottom);
                break;
            case SeriesPlayData.PlayType._HalfPano:
                ChangePlayMode(PlayModeEnum.HalfPanorama);
                ChangePlayType(PlayTypeEnum.TwoD);
                GetCurrentVideo(PlayModeEnum.HalfPanorama, PlayTypeEnum.TwoD);
                break;
            case SeriesPlayData.PlayType._HalfPanoLeftRight:
                ChangePlayMode(PlayModeEnum.HalfPanorama);
                ChangePlayType(PlayTypeEnum.ThreeD_LeftRight);
                GetCurrentVideo(PlayModeEnum.HalfPanorama, PlayTypeEnum.ThreeD_LeftRight);
                break;
            case SeriesPlayData.PlayType._HalfPanoTopBottom:
                ChangePlayMode(PlayModeEnum.HalfPanorama);
                ChangePlayType(PlayTypeEnum.ThreeD_TopBottom);
                GetCurrentVideo(PlayModeEnum.HalfPanorama, PlayTypeEnum.ThreeD_TopBottom);
                break;
            // Unlisted play types keep the current mode and type; ApplyPlayMesh still runs with
            // them.
            default:
                break;
        }
        ApplyPlayMesh();
        Debug.Log("seriesPlayData.playUrl " + seriesPlayData.playUrl);
        string url = seriesPlayData.playUrl;
        // A null URL is only logged. Both statistic calls below still run with it.
        if (url != null)
        {
            PlayVideo(url);
        }
        else
        {
            Debug.LogError("PlayVideo url is NULL!!!!");
        }
        MGVRProgrameClick(url);
        AmberPlayStart(seriesPlayData);
        if (isResulutionClick)
        {
            WindowManager.Instance.ShowPlayTypeToast("切换成功");
            isResulutionClick = false;
        }
        videoControllerBar.SetResolutionGroup(seriesPlayData);
        // CurrentRateType is parsed as an integer, so non-numeric text throws FormatException
        // before the trial check.
        SetLormeroTip(int.Parse(theatreBusiness.CurrentRateType));
        // Trial type picks the toast: vip asks for login or for membership depending on login
        // state, ticket always asks for login, and other types show nothing.
        TrialType trialType = theatreBusiness.IsNeedToShowVipNotification();
        switch (trialType)
        {
            case TrialType.vip:
                if (!loginBusiness.IsLogin)
                {                 
                    WindowManager.Instance.ShowToast($"请登录观看完整视频", 3f);
                }
                else
                { 
                    WindowManager.Instance.ShowToast($"请首先充值会员", 3f);
                }

                break;
            case TrialType.ticket:
                WindowManager.Instance.ShowToast($"请登录观看完整视频", 3f);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The result arguments are ignored. After a successful login the current position becomes the
    /// seek time and the video is analysed again, so playback resumes at the same point with the
    /// new credentials.
    /// </summary>
    private void OnGetSecondaryTokenResult(bool isSuccess, int code)
    {
        if (loginBusiness.IsLogin)
        {
            VideoSourceAdapter.GetCurrentVideo().SetSeekTime((int)mediaPlayer.GetCurrentTime());
            AnalizeVideo();
        }
    }

    /// <summary>
    /// Records a play-start statistic whose page id depends on the last entry of the window stack's
    /// array. Two pages map to fixed navigation ids, others use the PageID name. LINQ Last throws
    /// InvalidOperationException on an empty stack.
    /// </summary>
    private void MGVRProgrameClick(string url)
    {
        PlayStartStatistic statistic = statisticBusiness.StartRecordStatisticEvent<PlayStartStatistic, PlayStartStatisticData>("PLAY_START_STATISTIC");
        List<PageID> list = new List<PageID>(WindowManager.Instance.windowStack.ToArray());
        string url1 = "";

        switch (list.Last())
        {
            case PageID.HOT_POINT:
                url1 = HTTPController.HotRecommendedNavID;
                break;
            case PageID.MORE_MOVIE:
                url1 = "e5fb54fde9ab48119c87b7945585bc42";
                break;
            default:
                url1 = list.Last().ToString();
                break;

        }
        StatisticParams p = new StatisticParams()
        {
            contentID = VideoSourceAdapter.currentVideo.contId,
            pageID = url1,
            url = url,
            location = VideoSourceAdapter.currentVideo.Location,
        };
        statisticBusiness.UploadStatisticEvent<PlayStartStatistic, PlayStartStatisticData>(statistic, new PlayStartStatisticData() { eventParams = p });
    }

    /// <summary>
    /// The report is built inside the GetHostIp callback, after the play URL's host has been
    /// resolved. The account is the user's mobile or "0", and source_type is "0" only for the Live
    /// source. A new currentJid is created here, so later end and SQM events carry this session's
    /// id.
    /// </summary>
    private void AmberPlayStart(SeriesPlayData seriesPlayData)
    {

        CommonUtils.GetHostIp(seriesPlayData.playUrl, ip =>
        {
            AmberStatisticPlayStart amberStatisticPlayStart = new AmberStatisticPlayStart
            {
                account = string.IsNullOrEmpty(loginBusiness.SecondaryToken?.userInfo?.mobile) ? "0" : loginBusiness.SecondaryToken?.userInfo?.mobile,
                account_type = "1",
            };
            amberStatisticPlayStart.phone_number = amberStatisticPlayStart.account;
            amberStatisticPlayStart.play_start_time = CommonUtils.GetTimeStampMiliseconds().ToString();
            amberStatisticPlayStart.session = VideoSourceAdapter.currentVideo.assetId;
            amberStatisticPlayStart.source_id = VideoSourceAdapter.currentVideo.contId;
            amberStatisticPlayStart.source_type = VideoSourceAdapter.currentVideo.sourceEnum == PlaySourceEnum.Live ? "0" : "1";
            // Null-conditional access leaves these fields null when content info or rate data is
            // missing.
            amberStatisticPlayStart.video_duration = theatreBusiness.CurrentContentInfoData?.seriesDatas?[0]?.duration;
            amberStatisticPlayStart.video_code = seriesPlayData.seriesPlayRateDatas?[0]?.usageCode;
            amberStatisticPlayStart.video_format = seriesPlayData.seriesPlayRateDatas?[0]?.mediaType;
            amberStatisticPlayStart.resolution = ((int)seriesPlayData.seriesPlayRateIndex).ToString();
            amberStatisticPlayStart.source_name = VideoSourceAdapter.currentVideo.name;
            amberStatisticPlayStart.service_ip = seriesPlayData.playUrl;
            amberStatisticPlayStart.video_rate = seriesPlayData.seriesPlayRateDatas?[0]?.codeRate;
            amberStatisticPlayStart.cdn_ip = ip;
            currentJid = Guid.NewGuid().ToString();
            string Json = JsonUtility.ToJson(amberStatisticPlayStart);
            statisticBusiness.AmberPlayStart(Json);
        });
    }

    private void MediaPlayerStartStatistic(AmberStatisticPlayStart amberStatisticPlayStart)
    {
        MediaPlayerStartStatistic mediaPlayerStartStatistic = statisticBusiness.StartRecordStatisticEvent<MediaPlayerStartStatistic, MediaPlayerStartStatisticData>("MEDIA_PLAYER_START_STATISTIC");
        currentJid = Guid.NewGuid().ToString();
        statisticBusiness.UploadStatisticEvent<MediaPlayerStartStatistic, MediaPlayerStartStatisticData>(mediaPlayerStartStatistic, new MediaPlayerStartStatisticData
        {
            title = amberStatisticPlayStart.source_name,
            Session = amberStatisticPlayStart.session,
            rateType = amberStatisticPlayStart.resolution,
            networkType = Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork ? "Mobi" : "Wifi",
            MG_MSG_TIME = DateTime.UtcNow.ToString(),
            MG_MSG_START_TIME = DateTime.UtcNow.ToString(),
            MG_MSG_PROGRAM_URL = amberStatisticPlayStart.service_ip,
            jid = currentJid,
            LastSession = amberStatisticPlayStart.session,
            ContentId = amberStatisticPlayStart.source_id,
            chipSet = "",
        });
    }

    /// <summary>
    /// Only writes the mode and type into theatreBusiness. ChangePlayMode and ChangePlayType have
    /// already done the same, along with selecting the strategies.
    /// </summary>
    private void GetCurrentVideo(PlayModeEnum mode, PlayTypeEnum type)
    {
        theatreBusiness.CurrentPlayMode = mode;
        theatreBusiness.CurrentPlayType = type;
    }

    /// <summary>
    /// Registered with the player in ChangePlayerSDK. Once the player is prepared, the state
    /// machine enters playing.
    /// </summary>
    private void OnPrepare()
    {
        ChangeVideoPlayState(VideoPlayStateEnum.playing);
    }

    /// <summary>
    /// Lets the current source handle the end, clears the resume markers (-1 seek time, 0 break
    /// point) and moves the play state to end.
    /// </summary>
    private void OnEnd()
    {
        VideoSource videoSource = VideoSourceAdapter.currentVideo;
        currentPlayerSource.OnVideoEnd();
        videoSource.seekTime = -1;
        mediaPlayer.breakPointTime = 0;
        ChangeVideoPlayState(VideoPlayStateEnum.end);
    }

    /// <summary>
    /// Public; records the end of the video in history only when a user is logged in.
    /// </summary>
    public void OnSetEnd(string mId)
    {
        if (loginBusiness.IsLogin)
        {
            string userId = loginBusiness.SecondaryToken.userInfo.userId;
            historyBusiness.OnVideoEnd(userId, mId, "0");
        }
    }

    /// <summary>
    /// Moves to the programme after the current one. Without a token or cached list it loads
    /// today's programmes and plays the live one instead. Otherwise it finds the entry whose start
    /// time equals the current video's and plays the next one; for start times 100, 200, 300 and
    /// current 200, the 300 programme is played. The loop stops before the last entry, so the final
    /// programme or an unmatched start time does nothing.
    /// </summary>
    public void GetNextSource()
    {
        int len = livingBusiness.LastGetProgramListData.Count;
        if (loginBusiness.SecondaryToken == null || len == 0)
        {
            livingBusiness.GetProgramListData(OnGetTodayProgramData, DateTime.Now);
            return;
        }

        Debug.Log($"NXP : LOOKFOR  Next TVProgram ,LIST Len =  {len}");
        for (int i = 0; i < len - 1; i++)
        {
            Debug.Log($"NXP : start Time = {livingBusiness.LastGetProgramListData[i].startTime},{VideoSourceAdapter.currentVideo.startTime} ");
            Debug.Log($"NXP : Name = {livingBusiness.LastGetProgramListData[i].contName},{VideoSourceAdapter.currentVideo.name} ");

            if (livingBusiness.LastGetProgramListData[i].startTime == VideoSourceAdapter.currentVideo.startTime)
            {
                var tvSource = livingBusiness.LastGetProgramListData[i + 1];
                Debug.Log("NXP : Get Next TVProgram ");
                OnProgramItemClick(tvSource);
                break;
            }
        }
    }
    #endregion

    #region 统计
    /// <summary>
    /// Error report built after the current play URL's host is resolved. Both player error codes
    /// are stored as their enum names.
    /// </summary>
    private void AmberOnVideoError(MediaPlayerCtrl.MEDIAPLAYER_ERROR errorCode, MediaPlayerCtrl.MEDIAPLAYER_ERROR errorCodeExtra)
    {
        CommonUtils.GetHostIp(theatreBusiness.CurrentSeriesPlayData?.playUrl, ip =>
        {
            AmberStatistucPlayErrorData amberStatistucPlayErrorData = new AmberStatistucPlayErrorData
            {
                account = string.IsNullOrEmpty(loginBusiness.SecondaryToken?.userInfo?.mobile) ? "0" : loginBusiness.SecondaryToken?.userInfo?.mobile,
                account_type = "1",
            };
            amberStatistucPlayErrorData.phone_number = amberStatistucPlayErrorData.account;
            amberStatistucPlayErrorData.play_error_time = CommonUtils.GetTimeStampMiliseconds().ToString();
            amberStatistucPlayErrorData.session = VideoSourceAdapter.currentVideo.assetId;
            amberStatistucPlayErrorData.source_id = VideoSourceAdapter.currentVideo.contId;
            amberStatistucPlayErrorData.source_name = VideoSourceAdapter.currentVideo.name;
            amberStatistucPlayErrorData.error_code = errorCode.ToString();
            amberStatistucPlayErrorData.error_detail = errorCodeExtra.ToString();

            string Json = JsonUtility.ToJson(amberStatistucPlayErrorData);
            statisticBusiness.AmberPlayError(Json);
        });
    }

    /// <summary>
    /// Buffering report. The loading state passes the start time, and the end time is taken when
    /// the host lookup returns. Resolution is the rate index, or "0" without play data.
    /// </summary>
    private void AmberOnVideoNatureBuffer(string starttime)
    {
        CommonUtils.GetHostIp(theatreBusiness.CurrentSeriesPlayData?.playUrl, ip =>
        {
            AmberStatisticNatureBufferData amberStatisticNatureBufferData = new AmberStatisticNatureBufferData
            {
                account = string.IsNullOrEmpty(loginBusiness.SecondaryToken?.userInfo?.mobile) ? "0" : loginBusiness.SecondaryToken?.userInfo?.mobile,
                account_type = "1",
            };
            amberStatisticNatureBufferData.phone_number = amberStatisticNatureBufferData.account;
            amberStatisticNatureBufferData.start_buffer_time = starttime;
            amberStatisticNatureBufferData.session = VideoSourceAdapter.currentVideo.assetId;
            amberStatisticNatureBufferData.source_id = VideoSourceAdapter.currentVideo.contId;
            amberStatisticNatureBufferData.source_name = VideoSourceAdapter.currentVideo.name;
            amberStatisticNatureBufferData.service_ip = VideoSourceAdapter.currentVideo.url;
            amberStatisticNatureBufferData.video_rate = theatreBusiness.CurrentSeriesPlayData?.seriesPlayRateDatas?[0]?.codeRate;
            amberStatisticNatureBufferData.video_resolution = theatreBusiness.CurrentSeriesPlayData != null ? ((int)theatreBusiness.CurrentSeriesPlayData?.seriesPlayRateIndex).ToString() : "0";
            amberStatisticNatureBufferData.end_buffer_time = CommonUtils.GetTimeStampMiliseconds().ToString();

            string Json = JsonUtility.ToJson(amberStatisticNatureBufferData);
            statisticBusiness.AmberNatureBuffer(Json);
        }
        );
    }

    /// <summary>
    /// Play-end report, registered as the end state's action and also sent on back and on going to
    /// downloads. It also triggers MediaPlayerEndStatistic with the same data before sending its
    /// own JSON.
    /// </summary>
    private void AmberOnEndPlayAction()
    {
        CommonUtils.GetHostIp(theatreBusiness.CurrentSeriesPlayData?.playUrl, ip =>
        {
            AmberStatisticPlayEndData amberStatisticPlayEndData = new AmberStatisticPlayEndData();
            amberStatisticPlayEndData.account = string.IsNullOrEmpty(loginBusiness.SecondaryToken?.userInfo?.mobile) ? "0" : loginBusiness.SecondaryToken?.userInfo?.mobile;
            amberStatisticPlayEndData.account_type = "1";
            amberStatisticPlayEndData.phone_number = amberStatisticPlayEndData.account;
            amberStatisticPlayEndData.play_end_time = CommonUtils.GetTimeStampMiliseconds().ToString();
            amberStatisticPlayEndData.session = VideoSourceAdapter.currentVideo.assetId;
            amberStatisticPlayEndData.source_id = VideoSourceAdapter.currentVideo.contId;
            amberStatisticPlayEndData.source_name = VideoSourceAdapter.currentVideo.name;
            amberStatisticPlayEndData.service_ip = VideoSourceAdapter.currentVideo.url;
            amberStatisticPlayEndData.cdn_ip = ip;
            MediaPlayerEndStatistic(amberStatisticPlayEndData);

            string Json = JsonUtility.ToJson(amberStatisticPlayEndData);
            statisticBusiness.AmberPlayEnd(Json);
        });
    }

    /// <summary>
    /// Second end report that adds the local IP once GetLocalIP returns. It uses currentJid, which
    /// links it to the matching play start.
    /// </summary>
    private void MediaPlayerEndStatistic(AmberStatisticPlayEndData amberStatisticPlayEndData)
    {
        MediaPlayerEndStatistic mediaPlayerEndStatistic = statisticBusiness.StartRecordStatisticEvent<MediaPlayerEndStatistic, MediaPlayerEndStatisticData>("MEDIA_PLAYER_END_STATISTIC");
        CommonUtils.GetLocalIP((WANIp) =>
        {
            statisticBusiness.UploadStatisticEvent<MediaPlayerEndStatistic, MediaPlayerEndStatisticData>(mediaPlayerEndStatistic, new MediaPlayerEndStatisticData
            {
                title = amberStatisticPlayEndData.source_name,
                SubsessionServiceURL = amberStatisticPlayEndData.service_ip,
                SubsessionServiceIP = amberStatisticPlayEndData.cdn_ip,
                Session = amberStatisticPlayEndData.session,
                rateType = theatreBusiness.CurrentSeriesPlayData != null ? ((int)theatreBusiness.CurrentSeriesPlayData?.seriesPlayRateIndex).ToString() : "0",
                networkType = Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork ? "Mobi" : "Wifi",
                MG_MSG_TIME = DateTime.UtcNow.ToString(),
                jid = currentJid,
                HostIP = WANIp,
                ContentId = amberStatisticPlayEndData.source_id,
                chipSet = "",
            });
        });
    }

    /// <summary>
    /// Public; the playing state passes the load start time. download_time_high is the elapsed
    /// milliseconds; for example, a start of 1000 with now at 3500 gives 2500. Now is read twice,
    /// so end_time and the elapsed value can differ slightly.
    /// </summary>
    public void AmberOnVideoLoadAction(long startTime)
    {
        CommonUtils.GetHostIp(theatreBusiness.CurrentSeriesPlayData?.playUrl, ip =>
        {
            AmberStatisticVideoLoadData amberStatisticVideoLoadData = new AmberStatisticVideoLoadData
            {
                account = string.IsNullOrEmpty(loginBusiness.SecondaryToken?.userInfo?.mobile) ? "0" : loginBusiness.SecondaryToken?.userInfo?.mobile,
                account_type = "1",
            };
            amberStatisticVideoLoadData.phone_number = amberStatisticVideoLoadData.account;
            amberStatisticVideoLoadData.start_time = startTime.ToString();
            amberStatisticVideoLoadData.end_time = CommonUtils.GetTimeStampMiliseconds().ToString();
            amberStatisticVideoLoadData.download_time_high = (CommonUtils.GetTimeStampMiliseconds() - startTime).ToString();
            amberStatisticVideoLoadData.session = VideoSourceAdapter.currentVideo.assetId;
            amberStatisticVideoLoadData.source_id = VideoSourceAdapter.currentVideo.contId;
            amberStatisticVideoLoadData.source_name = VideoSourceAdapter.currentVideo.name;
            amberStatisticVideoLoadData.service_ip = VideoSourceAdapter.currentVideo.url;
            amberStatisticVideoLoadData.cdn_ip = ip;

            string Json = JsonUtility.ToJson(amberStatisticVideoLoadData);
            statisticBusiness.AmberPlaying(Json);
        });
    }

    #endregion
    /// <summary>
    /// Textures indexed by rate number minus one in SetLormeroTip; rate 1 uses element 0.
    /// </summary>
    public List<Texture2D> tipList = new List<Texture2D>();
    /// <summary>
    /// Restores default strategies and states, then runs ApplyAll. It needs every Init* table, so
    /// it can only run after Start's initialisation. The play machine is changed directly,
    /// bypassing the currentVideoPlayStateEnum mirror.
    /// </summary>
    public void ResetToDefault()
    {
        ChangePlayMode(PlayModeEnum.Normal);
        ChangePlayType(PlayTypeEnum.TwoD);
        ChangePlayRatio(PlayRatioEnum.Default);
        ChangePlayScale(PlayScaleEnum.Scale_Default);
        ChangePlayerSource(PlaySourceEnum.None);
        ChangePlayPreTreat(PreTreatTypeEnum.Normal);
        videoUIStateMachine.ChangeState(VideoUIStateEnum.show);
        videoPlayStateMachine.ChangeState(VideoPlayStateEnum.prepare);
        ApplyAll();
    }

    /// <summary>
    /// Writes _MainTex offset and scale on one renderer. Reading .material gives that renderer its
    /// own material instance in Unity.
    /// </summary>
    public void SetShader(Vector2 centerOffset, Vector2 centerScale, GameObject center)
    {
        center.GetComponent<MeshRenderer>().material.SetTextureOffset("_MainTex", centerOffset);
        center.GetComponent<MeshRenderer>().material.SetTextureScale("_MainTex", centerScale);
    }

    /// <summary>
    /// Stereo variant: each eye's renderer gets its own offset and scale, for example one half of a
    /// side-by-side frame.
    /// </summary>
    public void SetShader(Vector2 leftOffset, Vector2 leftScale, Vector2 rightOffset, Vector2 rightScale, GameObject left, GameObject right)
    {
        left.GetComponent<MeshRenderer>().material.SetTextureOffset("_MainTex", leftOffset);
        left.GetComponent<MeshRenderer>().material.SetTextureScale("_MainTex", leftScale);
        right.GetComponent<MeshRenderer>().material.SetTextureOffset("_MainTex", rightOffset);
        right.GetComponent<MeshRenderer>().material.SetTextureScale("_MainTex", rightScale);
    }

    /// <summary>
    /// When showing, every poster image is hidden until new textures arrive. The URL list comes
    /// back through theatreBusiness, whose GetPosterPictrueUrls event Start wires to
    /// SelectPostersPictures.
    /// </summary>
    public void CheckPosters(bool show)
    {
        if (show)
        {
            for (int i = 0; i < PosterRaws.Length; i++)
            {
                PosterRaws[i].enabled = false;
            }
            HTTPController.Instance.GetPostersPictures(theatreBusiness.GetPostersPictures, GetPostersPicturesFail);
        }
        Posters.SetActive(show);
    }
    public void GetPostersPicturesFail(string fail)
    {
        Debug.Log("PSW 获取海报图片失败");
    }
    /// <summary>
    /// Restarts slot filling and fetches every URL. Textures take slots in arrival order, not list
    /// order.
    /// </summary>
    private void SelectPostersPictures(List<string> pictureUrls)
    {
        curPosterRawsNum = 0;
        for (int i = 0; i < pictureUrls.Count; i++)
        {
            HTTPController.Instance.GetPicture(pictureUrls[i], (texture) =>
            {
                ShowPostersPictures(texture);
            });

        }

    }
    /// <summary>
    /// Textures beyond the number of images are dropped; with 5 images and 7 URLs, only the first 5
    /// to arrive are shown.
    /// </summary>
    private void ShowPostersPictures(Texture tex)
    {
        if (curPosterRawsNum > PosterRaws.Length - 1)
        {
            return;
        }
        PosterRaws[curPosterRawsNum].texture = tex;
        PosterRaws[curPosterRawsNum].enabled = true;
        curPosterRawsNum++;
    }

    /// <summary>
    /// Dark mode tweens every poster to half grey over 0.5 s; otherwise each returns to white.
    /// </summary>
    private void ChangePostersState(bool bedark)
    {
        if (bedark == true)
        {
            for (int i = 0; i < PosterRaws.Length; i++)
            {
                PosterRaws[i].DOColor(new Color(0.5f, 0.5f, 0.5f, 1), 0.5f);
            }
        }
        else
        {
            for (int i = 0; i < PosterRaws.Length; i++)
            {
                PosterRaws[i].DOColor(Color.white, 0.5f);
            }
        }
    }

    /// <summary>
    /// Plays the light-beam intro and invokes the callback once the beam has faded in. The lock
    /// button and the first child of threatreBack are disabled during the intro. If lightbeamRoot
    /// is missing, it returns without invoking the callback.
    /// </summary>
    public void SetLightBeam(Action ShowLightBeamComplete)
    {
        Debug.Log("PSW 显示光束");

        videoControllerBar.lockButton.interactable = false;
        var lightBeamTrans = UiTools.getTransformRecursively(Posters.transform, "lightbeamRoot");
        if (lightBeamTrans == null)
        {
            Debug.Log("PSW 光束没有找到");
            return;
        }
        lightBeamTrans.gameObject.SetActive(false);
        threatreBack.transform.GetChild(0).gameObject.SetActive(false);
        if (lightTweener != null)
        {
            lightTweener.Kill();
        }
        var lightMat = UiTools.GetComponentFromChildren<MeshRenderer>(Posters.transform, "lightbeamLogo").material;
        if (lightMat != null)
        {

            var point = UiTools.GetComponentFromChildren<Transform>(Posters.transform, "Point");
            var guanzhulogo = UiTools.GetComponentFromChildren<MeshRenderer>(Posters.transform, "guanzhu").material;
            lightBeamTrans.gameObject.SetActive(true);
            Debug.Log("PSW 光束材质找到开始设定");
            // Tint alpha starts at 0, so the first step fades the beam in to 0.5 over 4 s.
            lightMat.SetColor("_TintColor", new Color(0.4509804f, 0.4509804f, 0.4509804f, 0));

            lightTweener
            .Append(lightMat.DOColor(new Color(0.4509804f, 0.4509804f, 0.4509804f, 0.5f), "_TintColor", 4f).OnComplete(() =>
            {
                threatreBack.transform.GetChild(0).gameObject.SetActive(true);
                UiTools.getTransformRecursively(Posters.transform, "lightbeamRoot").gameObject.SetActive(false);
                videoControllerBar.lockButton.interactable = true;
                if (ShowLightBeamComplete != null)
                {
                    ShowLightBeamComplete();
                }
            }))
            .Append(point.DOLocalRotate(new Vector3(180, -90, 90), 40, RotateMode.Fast))
                .Append(point.DOScale(0, 16))
                .Append(guanzhulogo.DOFade(0, "_TintColor", 8));
        }
        else
        {
            // Without a material, the callback and UI restoration run immediately.
            Debug.Log("PSW 光束材质没有找到");
            if (ShowLightBeamComplete != null)
            {
                ShowLightBeamComplete();
            }
            videoControllerBar.lockButton.interactable = true;
            threatreBack.transform.GetChild(0).gameObject.SetActive(true);
        }
    }

    //SQM埋点回调
    private void HandleMediaSQMEvent(string str)
    {

        // Parses the native JSON into string pairs. Only the four listed type values are
        // forwarded; every value is logged.
        this.map = LitJson.JsonMapper.ToObject<Dictionary<string, string>>(str);
        this.map.TryGetValue("type", out var value);
        if (value == "56000004" || value == "60000000" || value == "58000000" || value == "56000015")
        {
            SendSQMEvent(map);
        }
        Debug.Log("HandleMediaSQMEvent get key: " + value);
    }
    /// <summary>
    /// Enriches the native payload with user, content, rate, device and network fields before
    /// sending. Dictionary.Add throws ArgumentException if the payload already contains one of
    /// these keys.
    /// </summary>
    private void SendSQMEvent(Dictionary<string, string> map)
    {
        map.Add("account", string.IsNullOrEmpty(loginBusiness.SecondaryToken?.userInfo?.mobile) ? "0" : loginBusiness.SecondaryToken?.userInfo?.mobile);
        map.Add("userId", string.IsNullOrEmpty(loginBusiness.SecondaryToken?.userInfo?.userId) ? "0" : loginBusiness.SecondaryToken?.userInfo?.userId);
        map.Add("title", VideoSourceAdapter.currentVideo.name);
        map.Add("contentId", VideoSourceAdapter.currentVideo.contId);
        map.Add("epsId", theatreBusiness.CurrentContentInfoData?.epsID);
        map.Add("albumId", theatreBusiness.CurrentContentInfoData?.epsAssetID);
        map.Add("rateType", theatreBusiness.CurrentSeriesPlayData != null ? ((int)theatreBusiness.CurrentSeriesPlayData?.seriesPlayRateIndex).ToString() : "0");
        map.Add("chipSet", SDKEnvironment.Instance.GetSettingsEnvironment().GetDeviceChip());
        map.Add("cellId", "");
        map.Add("location", VideoSourceAdapter.currentVideo.Location);
        map.Add("contentType", theatreBusiness.CurrentContentInfoData?.contentType);
        map.Add("RSSI", settingsBusiness.GetWifiRssi().ToString());
        map.Add("is_autoplay", "0");
        if (map["type"] == "56000004")
        {
            map.Add("MG_URL_LOAD_TIME", "0");
        }

        string str = "";
        // A missing or empty jid falls back to currentJid, which is created first if needed, so
        // events can be matched to the play-start report.
        if (!map.TryGetValue("jid", out str) || string.IsNullOrEmpty(str))
        {
            if (string.IsNullOrEmpty(currentJid))
            {
                currentJid = Guid.NewGuid().ToString();
            }
            map["jid"] = currentJid;
        }

        string str1 = "";
        // A missing or empty Session takes the same currentJid value.
        if (!map.TryGetValue("Session", out str1) || string.IsNullOrEmpty(str1))
        {
            map["Session"] = currentJid;
        }

        // The event is sent only once the local IP is known, added as localDns.
        CommonUtils.GetLocalIP(localIp =>
        {
            map.Add("localDns", localIp);
            statisticBusiness.SQMEventTracking(map);
        });
    }

    /// <summary>
    /// The same download-rate list feeds both the controller bar and the detail page.
    /// </summary>
    public void OnGetDownRateData(List<SeriesDownRateData> dataList)
    {
        videoControllerBar.SetDownRateGroup(dataList);
        videoDetailPage.SetDownRateGroup(dataList);
    }


    /// <summary>
    /// Triggers the back key as in the launcher path, reports the end of play, then tells the scene
    /// manager to show the download window.
    /// </summary>
    private void OnToMyVideoClick()
    {
        SingletonMono<LormeroInputManager>.Instance.HandleBackKey(true);
        AmberOnEndPlayAction();
        SingletonMono<GlobalSceneManager>.Instance.WillShowDownloadWindow();
    }

    /// <summary>
    /// Logged-out users get a toast and a login dialog whose hide action is the given action,
    /// playback pauses and isLogin receives false. Logged-in users only get true.
    /// </summary>
    public void OnCheckIsLogin(Action action, Action<bool> isLogin = null)
    {
        if (!loginBusiness.IsLogin)
        {
            WindowManager.Instance.ShowToast("请先登录");
            var dialog = WindowManager.Instance.ShowDialog<LoginDialog>(DialogEnum.LOGIN);
            dialog.OnDialogHideAction = action;
            Pause();
            isLogin?.Invoke(false);
        }
        else
        {
            isLogin?.Invoke(true);
        }
    }

    /// <summary>
    /// num is 1-based: the texture comes from tipList[num - 1].
    /// </summary>
    public void SetLormeroTip(int num)
    {

        lormeroTip.GetComponent<MeshRenderer>().material.SetTexture("_MainTex", tipList[num - 1]);
    }
}
