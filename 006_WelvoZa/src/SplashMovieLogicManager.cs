/*
 * Drives the pilot screen, where a full-screen carousel plays one short video at a time. Start
 * sets up the media player and input, then waits for the logo animation, whose LogoDone event
 * calls ReadyInit and Init. These check the network, the update and the agreement, and request
 * page data. The page's first group yields Components and its picture URLs, which feed
 * scrollRectHelper. Each scroll index change runs a chain: store the item in VideoSourceAdapter,
 * fetch details, fetch the play URL, check access, then LoadVideo. Components, cellview,
 * VideoContent, VideoUrlInfo and VideoSourceAdapter.currentVideo are the state these steps share.
 */
using UnityEngine;
using System.Collections.Generic;
using WelvoZa;
using IxvoRa.Class;
using System;
using WelvoZa.NetWork;
using System.Linq;
using UnityEngine.UI;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;
using LorroLin;
using SolvaLin;
using MGPStatistics = SolvaLin.BraraTix;
using LANMETO.Engine;
using IxvoRa.Method;

public partial class SplashMovieLogicManager : MonoBehaviour, IEnhancedScrollerDelegate
{
	public EnhancedScroller scroller;
	public EnhancedScrollerCellView cellViewPrefab;
	public GameObject NoNetTips;
	public Button RefreshWifiButton;

	public Canvas NormalCanvas;
	public Canvas CardboardCanvas;
	//普通视频内容信息
	public VideoDetailModel VideoContent;
	//视频播放地址
	public VideoPlayUrlModel VideoUrlInfo;
	/// <summary>
	/// Raised by GetVideoUrlCallBack once a URL passes the access check; Init subscribes LoadVideo
	/// here, so the player starts only after Init has run.
	/// </summary>
	public Action<VideoPlayUrlModel> OnGetVideoUrlInfo;
	public Action<VideoDetailModel> OnGetVideoContent;
	/// <summary>
	/// Raised when the play-URL request fails; a null model on success raises nothing.
	/// </summary>
	public Action OnFailedGetVideoUrlInfo;
	public Action OnFailedGetVideoContent;

	public ScrollRectHelper scrollRectHelper;
	/// <summary>
	/// The single cell instance the scroller hands out; most playback, pause and name updates go
	/// through it and are null-guarded because it exists only after the first GetCellView call.
	/// </summary>
	public SplashVideoItem cellview;

	public CameraController cameraController;
	public SplashCardBoardPage CardboardPage;

	CanvasScaler canvasScaler;
	/// <summary>
	/// Flattened data items from every component of the pilot group, indexed by the carousel page
	/// index; null until group data arrives or when the first component has no data.
	/// </summary>
	List<ComponentDataModel> Components;
	Coroutine videoPlayUrlCoroutine;
	Coroutine videoContentCoroutine;
	Coroutine changeVideoCoroutine;
	/// <summary>
	/// Last content id passed to GetVideoPlayUrl, kept so a successful payment can repeat the URL
	/// request.
	/// </summary>
	string videoPlayUrlContId;
	/// <summary>
	/// Network state captured at start and again whenever a play URL is accepted.
	/// </summary>
	NetState EnterNetState;
	/// <summary>
	/// Reset to 0 each time a play URL is accepted.
	/// </summary>
	int ChangeNetState;
	/// <summary>
	/// Goods type sent with non-series sale price requests; GoodsTypeSHELL is used when
	/// ProgramTypeV2 is TV_PLAY.
	/// </summary>
	private string GoodsTypeProgram = "LORMERO_PROGRAM";
	private string GoodsTypeSHELL = "LORMERO_SHELL";
	/// <summary>
	/// Raw JSON of the last successful sale price reply, set to null when the reply model is null
	/// or the request fails.
	/// </summary>
	private string _salePriceResponseJson;

	public RaldaVioManager raldavioManager;
	public RaldavioButtonPanel RaldavioMenuPanel;
	public SplashAnimation splashAni;
	public bool isLoginState = false;
	/// <summary>
	/// Set true by JumpBackEvent and false by JumpOutEvent, together with hiding or showing
	/// SliderMask.
	/// </summary>
	public bool canSplashClick = false;
	public GameObject SliderMask;

	/// <summary>
	/// PlayerPrefs key holding the agreement version accepted earlier; CheckAgreement compares it
	/// to the version reported by the router.
	/// </summary>
	private const string AGREEMENT_VERSION_KEY = "AGREEMENT_VERSION_KEY";

	/// <summary>
	/// True after the update check finds an update, so OnLoadStatusDoPause can pause the video once
	/// its loading finishes.
	/// </summary>
	private bool IsUpdate = false;
	public bool IsRateChanging { get; set; }

	/// <summary>
	/// The state machine dictionary must be built before UiStateMachine.Init, which starts in the
	/// show state.
	/// </summary>
	private void Start()
	{ 
		InitVideoUIStateMachineDic();
		UiStateMachine.Init(this, videoUIStateDic, VideoUIStateEnum.show);
		MGCardBoardNative.OnExitVRmodeAction += OnExitVr;

		// Player sources are registered only while the manager reports it is not initialised;
		// Dictionary.Add would throw on a repeated enum key, so each source appears once.
		if (!MediaPlayerManager.Instance.IsInit)
		{
			Dictionary<PlaySourceEnum, AbstractPlayerSource> playSources = new Dictionary<PlaySourceEnum, AbstractPlayerSource>();
			playSources.Add(PlaySourceEnum.None, new NonePlayerSource());
			playSources.Add(PlaySourceEnum.Movie, new MoviePlayerSource());
			playSources.Add(PlaySourceEnum.TV, new TVPlayerSource());
			playSources.Add(PlaySourceEnum.Local, new LocalPlayerSource());
			playSources.Add(PlaySourceEnum.Live, new LivePlayerSource());
			playSources.Add(PlaySourceEnum.LiveBackWatch, new LiveWatchBackPlayerSource());
			playSources.Add(PlaySourceEnum.Online, new OnlinePlayerSource());
			playSources.Add(PlaySourceEnum.Download, new DownloadPlayerSource());
			playSources.Add(PlaySourceEnum.MatchNormal, new LivingMatchAndShowNormalPlayerSource());
			playSources.Add(PlaySourceEnum.MatchLive, new LivingMatchAndShowLivePlayerSource());
			playSources.Add(PlaySourceEnum.TVChannelNormal, new TVChannelNormalPlayerSource());
			playSources.Add(PlaySourceEnum.TVChannelLive, new TVChannelLivePlayerSource());
			playSources.Add(PlaySourceEnum.Splash, new SplashPlayerSource());


			MediaPlayerManager.Instance.Init(playSources);
			MediaPlayerManager.Instance.OnReceiveMetaData += MediaPlayerManagerEvents.Instance.OnReceiveMetaData;
			MediaPlayerManager.Instance.OnHandleSQMEvent += MediaPlayerManagerEvents.Instance.OnHandleSplashSQMEvent;
		}

		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		InputManager.Instance.RegistKeyLisetner(KeyCode.Escape, OnBackPressed);

		// The rest of the setup waits for the logo animation, so no network or playback work
		// starts before LogoDone fires.
		splashAni.LogoDone += ReadyInit;

		scrollRectHelper.ScrollChangeAction += ScrollDragChangePlay;
		// After a drag ends, the name label shows the item at the new index; the guard covers a
		// null or empty list but not an index outside the list.
		scrollRectHelper.DragEndAction += index =>
		{
			if (cellview != null && Components != null && Components.Count > 0)
			{
				cellview.NameText.text = Components[index].name;
			}
		};
		cameraController.touchController.IsOpenController = false;
		MGVRRouter.NotifySplashStart();
		MGVRRouter.SetLightStyleStatusBar();
	}

	/// <summary>
	/// Subscribes OnLoadStatusDoPause before the update check so that a found update can still
	/// pause a video that is already loading. The check's callback unsubscribes it when no update
	/// prompt is shown; cancelling the update resumes playback and unsubscribes it too.
	/// </summary>
	private void ReadyInit()
	{
		Init();
		CheckNet();
		RaldavioMenuPanel.GetraldavioNavigationData();
		MediaPlayerManager.Instance.OnLoadStateDidChange += OnLoadStatusDoPause;
		Updater.OnCancleUpdate += () =>
		{
			if (cellview != null)
			{
				cellview?.OnPlayButtonClick();
			}

			MediaPlayerManager.Instance.OnLoadStateDidChange -= OnLoadStatusDoPause;
		};
		Updater.CheckUpdate(true, false, (bool isOk) =>
		{

			IsUpdate = isOk;
			if (isOk && Updater.IsShowUpdateTps)
			{
				cellview?.OnPauseButtonClick();
			}
			else
			{
				MediaPlayerManager.Instance.OnLoadStateDidChange -= OnLoadStatusDoPause;
			}
		});
	}

	/// <summary>
	/// Runs on every load-state change while subscribed. Once an update is pending and the load
	/// state differs from 4, it pauses one time, clears IsUpdate and unsubscribes itself.
	/// </summary>
	private void OnLoadStatusDoPause(int i)
	{
		if (IsUpdate && MediaPlayerManager.Instance.GetLoadState() != 4)
		{
			cellview?.OnPauseButtonClick();
			IsUpdate = false;
			MediaPlayerManager.Instance.OnLoadStateDidChange -= OnLoadStatusDoPause;
		}
	}

	private void OnApplicationFocus(bool focus)
	{
		if (focus)
		{
			Updater.CheckUpdate(true);
		}
	}

	/// <summary>
	/// Returns at once when no scroller is assigned, so none of the registrations, the agreement
	/// check or the page request happen in that case.
	/// </summary>
	private void Init()
	{
		if (scroller == null) return;
		scroller.Delegate = this;
		// The carousel pages through its single cell horizontally; vertical scrolling on the
		// underlying ScrollRect is turned off.
		scroller.GetComponent<ScrollRect>().vertical = false;
		canvasScaler = transform.parent.GetComponent<CanvasScaler>();
		CheckNetWork();
		RefreshWifiButton.onClick.AddListener(CheckNetWork);
		NotificationMessageRegister();
		MediaPlayerManagerEventRegister();
		OnGetVideoUrlInfo += LoadVideo;
		raldavioManager.RaldavioEvent.JumpOutStartAction += JumpOutEvent;
		raldavioManager.RaldavioEvent.JumpBackOverAction += JumpBackEvent;
		RaldavioMenuPanel.ReformOpenMoveOrClick += JumpBackEvent;

		CheckAgreement();
		GetPilotPageData();

		CardboardPage.Init();
	}

	private void JumpOutEvent()
	{
		canSplashClick = false;
		SliderMask.gameObject.SetActive(true);
	}

	private void JumpBackEvent()
	{
		canSplashClick = true;
		SliderMask.gameObject.SetActive(false);
	}
	/// <summary>
	/// Shows the agreement dialog only when a stored version exists and both strings parse as
	/// integers with local below latest; for example stored "3" and latest "5" show it, while equal
	/// values or no stored key show nothing.
	/// </summary>
	private void CheckAgreement()
	{
		string letestVersion = MGVRRouter.GetProtocolVersionInfo();
		if (PlayerPrefs.HasKey(AGREEMENT_VERSION_KEY))
		{
			string localVersion = PlayerPrefs.GetString(AGREEMENT_VERSION_KEY);
			if (!string.IsNullOrEmpty(localVersion) && !string.IsNullOrEmpty(letestVersion))
			{
				int local = int.Parse(localVersion);
				int lastest = int.Parse(letestVersion);
				if (local < lastest)
				{
					DialogManager.Instance.ShowAgreementDialog();
				}
			}
		}
	}

	/// <summary>
	/// Records the network state at entry and warns with a toast when it is the mobile network.
	/// </summary>
	private void CheckNet()
	{
		EnterNetState = NetWorkManager.Instance.CurrentNetState;
		if (EnterNetState == NetState.localNet)
		{
			Toast.Instance.ShowToast("正在移动网络观看，请注意流量消耗", 2f);
		}
	}

	private void NotificationMessageRegister()
	{
		if (NotificationCenter.Instance == null) return;

		NotificationCenter.Instance.AddObsever("Changed_state_wifi_PBRequest", OnWifiChangeCallback);
		NotificationCenter.Instance.AddObsever("login_status_changed", LoginCallBack);
		NotificationCenter.Instance.AddObsever("pay_callback_message", PayCallBack);
	}

	private void MediaPlayerManagerEventRegister()
	{
		MediaPlayerManager.Instance.OnPlaybackDidFinish += OnVideoPlayEnd;
		MediaPlayerManager.Instance.OnLoadStateDidChange += ChangePlayLoadingState;
	}

	/// <summary>
	/// Without login, playback pauses, autoplay is turned off and the login page opens;
	/// LoginCallBack later turns autoplay back on. With login, a VR flag is stored in PlayerPrefs
	/// before the main scene loads.
	/// </summary>
	private void OnVrModeClick()
	{
		if (!AccountManager.Instance.IsLogin)
		{
			cellview?.OnPauseButtonClick();
			MediaPlayerManager.Instance.SetShouldAutoplay(false);
			MGVRRouter.PushToLogin();
			return;
		}

		PlayerPrefs.SetInt("VRmodeOpen", 1);
		EnterVr();
	}
	private void OnGuideClick()
	{
		raldavioManager.SetAnimatorBool(raldavioParam.guideRotate.ToString(), 1);
		raldavioManager.talkDialogAnimation.CloseRaldaVioTalkDialog();
	}

	/// <summary>
	/// Must be called for the character's jump-out and return to drive the guide menu; OnDestroy
	/// removes both handlers.
	/// </summary>
	public void SetRaldavioButtonGroupAction()
	{
		raldavioManager.raldavioJumpoutStartAction += JumpOutStartAction;
		raldavioManager.raldavioBackStartAction += OnReadyRaldavioLeave;
	}

	/// <summary>
	/// Undoes the notification, input, VR and character subscriptions and stops the player, so a
	/// reloaded scene does not receive stale callbacks.
	/// </summary>
	private void OnDestroy()
	{
		MediaPlayerManager.Instance.CleanPlayerCallBack();
		MGVRRouter.SetDarkStyleStatusBar();
		if (NotificationCenter.Instance != null)
		{
			NotificationCenter.Instance.RemoveObsever("login_status_changed", LoginCallBack);
			NotificationCenter.Instance.RemoveObsever("pay_callback_message", PayCallBack);
			NotificationCenter.Instance.RemoveObsever("Changed_state_wifi_PBRequest", OnWifiChangeCallback);
		}

		raldavioManager.raldavioJumpoutStartAction -= JumpOutStartAction;
		raldavioManager.RaldavioEvent.JumpOutStartAction -= JumpOutEvent;
		RaldavioMenuPanel.ReformOpenMoveOrClick -= JumpBackEvent;
		raldavioManager.raldavioBackStartAction -= OnReadyRaldavioLeave;

		MGCardBoardNative.OnExitVRmodeAction -= OnExitVr;

		splashAni.LogoDone -= ReadyInit;

		if (InputManager.Instance != null)
		{
			InputManager.Instance.UnregistKeyLisetner(KeyCode.Escape, OnBackPressed);
		}

		MediaPlayerManager.Instance.Stop();
		MediaPlayerManager.Instance.ResetPlayerMesh();

		CardboardPage.Release();
	}

	/// <summary>
	/// The scroller gets one cell at most (see GetNumberOfCells), filled with the item at
	/// dataIndex. Each call adds new drag and first-frame handlers that show or hide the video name
	/// on the returned cell.
	/// </summary>
	public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
	{
		cellview = scroller.GetCellView(cellViewPrefab) as SplashVideoItem;
		cellview.SetData(Components[dataIndex], this);
		scrollRectHelper.BeginDragAction += cellview.OpenVideoName;
		scrollRectHelper.EndDragAction += () =>
		{
			cellview.HideVideoName();
			CaculaterDrage();
		};
		MediaPlayerManager.Instance.OnFirstVideoFrameRendered += i =>
		{
			cellview.HideVideoName();
		};
		return cellview;
	}

	/// <summary>
	/// When a drag ends on the last page while the character is in its idle state, it opens with
	/// the play-over mode and localized text; with 5 items, All is 4.
	/// </summary>
	private void CaculaterDrage()
	{
		int All = scrollRectHelper.totalCount - 1;
		if (scrollRectHelper.nowindex == All && raldavioManager.IsRaldavioDaijiState())
		{
			raldavioManager.OnOpenRaldavio(raldavioplaymode.playover, LocalizationTextManager.GetInstance().Get("12"));
		}
	}

	/// <summary>
	/// Each cell is as tall as the parent canvas's rect, so one cell fills the screen height.
	/// </summary>
	public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
	{
		return canvasScaler.GetComponent<RectTransform>().sizeDelta.y;
	}

	/// <summary>
	/// One reusable cell once data exists, zero before; paging between videos is handled by
	/// scrollRectHelper's index, not by extra cells.
	/// </summary>
	public int GetNumberOfCells(EnhancedScroller scroller)
	{
		return Components != null ? 1 : 0;
	}

	/// <summary>
	/// Stops the current video and clears its texture before storing the new item in
	/// VideoSourceAdapter with the Splash source. Detail and then URL requests follow, and the play
	/// button stays hidden until playback state changes.
	/// </summary>
	private void ScrollDragChangePlay(int index)
	{
		MediaPlayerManager.Instance.Stop();
		MediaPlayerManager.Instance.ClearMediaMeshTexture();
		VideoSourceAdapter.Create().SetContId(Components[index].pID)
												 .SetName(Components[index].name)
												 .SetAssetId(Components[index].assetID)
												 .SetSourceEnum(PlaySourceEnum.Splash).Save();
		GetVideoContentData(VideoSourceAdapter.currentVideo.contId, GetVideoPlayUrl);
		cellview.NameText.text = Components[index].name;
		cellview.Play_Button.gameObject.SetActive(false);
		cellview.GetLikeState();
	}

	/// <summary>
	/// Stops any pending detail request before starting another, so only the latest one is held in
	/// videoContentCoroutine.
	/// </summary>
	public void GetVideoContentData(string contId, Action<string> GetVideoPlayUrlAction)
	{
		if (videoContentCoroutine != null)
			StopCoroutine(videoContentCoroutine);

		videoContentCoroutine = GetVideoContentDataCoroutine(contId, GetVideoPlayUrlAction);
	}

	public void GetVideoPlayUrl(string contId)
	{
		videoPlayUrlContId = contId;
		if (videoPlayUrlCoroutine != null)
			StopCoroutine(videoPlayUrlCoroutine);

		videoPlayUrlCoroutine = GetVideoPlayUrlCoroutine(contId);
	}

	/// <summary>
	/// On success and on failure the play-URL action still runs with the same id, so playback can
	/// proceed even when the details fail to load.
	/// </summary>
	private Coroutine GetVideoContentDataCoroutine(string contentID, Action<string> GetVideoPlayUrlAction)
	{
		return MobileRequest.GetVideoDetailData(contentID, (VideoDetailModel model) =>
		{
			MGPLogger.LogInfo("播放信息介绍：" + model.Name);
			VideoContent = model;
			OnGetVideoContent?.Invoke(model);
			GetVideoPlayUrlAction?.Invoke(contentID);
		}, (ZalteRia.RestException error) =>
		{
			MGPLogger.LogError(error.Body);
			OnFailedGetVideoContent?.Invoke();
			GetVideoPlayUrlAction?.Invoke(contentID);
		});
	}

	private Coroutine GetVideoPlayUrlCoroutine(string contId)
	{
		// Only a non-null model is checked for access; a null model with a response type and
		// message produces no callback.
		return RequestCenter.GetPlayUrlData(contId, (VideoPlayUrlModel model, VideoPlayUrlResponseType type, string message) =>
		{
			if (model != null)
			{
				VideoUrlInfo = model;
				AuthenticationPlayVideo(model, GetVideoUrlCallBack);
			}
		}, error => {
			MGPLogger.LogError(error);
			OnFailedGetVideoUrlInfo?.Invoke();
		});
	}

	/// <summary>
	/// Content without NeedAuth plays only for a logged-in user with UrlType "normal". Other URL
	/// types request a sale price when the package id is in the single-order list, and a logged-out
	/// user gets no callback. Content with NeedAuth plays directly. Every playing path also records
	/// the network state and resets ChangeNetState.
	/// </summary>
	private void AuthenticationPlayVideo(VideoPlayUrlModel VideoPlayUrlModel, Action<VideoPlayUrlModel> AuthenticationPlayVideoSuccess)
	{
		if (!VideoPlayUrlModel.Content.NeedAuth)
		{
			if (AccountManager.Instance.IsLogin)
			{
				if (VideoPlayUrlModel.UrlInfo.UrlType == "normal")
				{
					AuthenticationPlayVideoSuccess(VideoPlayUrlModel);
					EnterNetState = NetWorkManager.Instance.CurrentNetState;
					ChangeNetState = 0;
				}
				else
				{
					if (GlobalConstant.PACKIDS_SINGLEORDER.Contains(VideoPlayUrlModel.Content.PrdPackageId))
					{
						GetSalePrice(VideoContent);
					}
				}
			}
		}
		else
		{
			AuthenticationPlayVideoSuccess(VideoPlayUrlModel);
			EnterNetState = NetWorkManager.Instance.CurrentNetState;
			ChangeNetState = 0;
		}
	}

	private void GetVideoUrlCallBack(VideoPlayUrlModel VideoPlayUrlModel)
	{
		// A null or empty URL becomes an empty string before subscribers see the model, and the
		// URL's rate type becomes the current resolution.
		string url = "";
		if (!string.IsNullOrEmpty(VideoPlayUrlModel.UrlInfo?.Url))
		{
			url = VideoPlayUrlModel.UrlInfo.Url;
		}

		currentResolutionType = (ResolutionType)VideoPlayUrlModel.UrlInfo.RateType;

		VideoPlayUrlModel.UrlInfo.Url = url;
		OnGetVideoUrlInfo?.Invoke(VideoPlayUrlModel);
	}

	private void GetSalePrice(VideoDetailModel videoContent)
	{
		List<SalePriceRequest> salePriceRequest = new List<SalePriceRequest>();
		SalePriceRequest goodsItem;
		// Series content is priced by episode id with the shell goods type; any other content by
		// its playing program id with the program goods type.
		if (videoContent.ProgramTypeV2 == "TV_PLAY")
		{
			goodsItem = new SalePriceRequest(videoContent.EpsID, GoodsTypeSHELL);
		}
		else
		{
			goodsItem = new SalePriceRequest(videoContent.VideoContontPlayingData.PID, GoodsTypeProgram);
		}
		salePriceRequest.Add(goodsItem);

		GetSalePrice(salePriceRequest);
	}

	private void GetSalePrice(List<SalePriceRequest> salePriceRequest)
	{
		MobileRequest.GetSalePrice(salePriceRequest,
			(SalePriceModel model, string json) =>
			{
				if (model == null)
				{
					_salePriceResponseJson = null;
					return;
				}

				// Pricing is a map keyed by goods id; the entry for the first requested id is
				// parsed into the model's price list.
				List<PricingModel> prices = Singleton<IxvoRa.Json.JsonObjectSerializer>.Instance.Deserialize<List<PricingModel>>(
					model.pricing[salePriceRequest.First().GoodsId].ToString());
				model.prices = prices;
				_salePriceResponseJson = json;

				MGPLogger.LogInfo(string.Format("GetSalePrice info :sale name:{0},sale price{1}", model.prices.First().serviceInfo.name,
													   model.prices.First().serviceInfo.price));

				string.Format("{0}元购买观看", model.prices?.First());
			},
			(ZalteRia.RestException error) =>
		{
			_salePriceResponseJson = null;
			MGPLogger.LogError("批价失败" + error);
		});
	}


	/// <summary>
	/// CheckPlayerSource must run first so the source enum is final before mode, URL list, master
	/// M3U8 info and URL are stored on the current video. The player ratio is set to 16:9 just
	/// before the video is analysed.
	/// </summary>
	private void LoadVideo(VideoPlayUrlModel VideoUrlInfo)
	{
		MGPLogger.LogInfo(VideoUrlInfo.UrlInfo.Url);
		CheckPlayerSource();

		//save video info		
		VideoSourceAdapter.currentVideo.SetMode(GetPlayMode(VideoUrlInfo))
												 .SetUrlInfos(VideoUrlInfo.UrlInfos)
												 .SetM3U8Info(Singleton<GetPackageMasterM3u8Info>.Instance.GettPackageMasterM3u8Info(VideoUrlInfo.UrlInfos))
												 .SetUrl(VideoUrlInfo.UrlInfo.Url);

		MediaPlayerManager.Instance.SetPlayRatio(PlayRatioEnum.Ratio_169);
		MediaPlayerManager.Instance.AnalizeVideo();

	}

	/// <summary>
	/// Splash items keep their source unchanged. Others start from the program type, and when both
	/// start and end times are set the end time decides. For example, if endTime is 1000 ms since
	/// the epoch and the current UTC time is later, the source becomes LiveBackWatch, otherwise
	/// Live.
	/// </summary>
	private void CheckPlayerSource()
	{

		MGPLogger.LogInfo("currentVideo.sourceEnum" + VideoSourceAdapter.currentVideo.sourceEnum);
		if (VideoSourceAdapter.currentVideo.sourceEnum == PlaySourceEnum.Splash)
		{
			return;
		}

		var playSource = PlaySourceEnum.Movie;
		switch (VideoContent.VideoProgramV2Type)
		{
			case VideoProgramType.TV: { playSource = PlaySourceEnum.TV; break; }
			case VideoProgramType.Movie: { playSource = PlaySourceEnum.Movie; break; }
		}
		if (VideoSourceAdapter.currentVideo.startTime != 0 && VideoSourceAdapter.currentVideo.endTime != 0)
		{
			DateTime nowDatime = DateTime.UtcNow;
			DateTime timestamp = new DateTime(1970, 1, 1);
			TimeSpan cha = nowDatime - timestamp;
			MGPLogger.LogInfo(string.Format("current total time :{0},video end time:{1}", cha.TotalMilliseconds, VideoSourceAdapter.currentVideo.endTime));
			if (cha.TotalMilliseconds > VideoSourceAdapter.currentVideo.endTime)
			{
				playSource = PlaySourceEnum.LiveBackWatch;
			}
			else
			{
				playSource = PlaySourceEnum.Live;
			}
		}
		VideoSourceAdapter.currentVideo.SetSourceEnum(playSource);
	}

	/// <summary>
	/// Any non-empty VR content type gives a panoramic mode, half panorama when ViewDegree is "2";
	/// content without a VR type plays normally.
	/// </summary>
	public PlayModeEnum GetPlayMode(VideoPlayUrlModel urlInfo)
	{
		var mode = PlayModeEnum.Normal;
		if (!string.IsNullOrEmpty(urlInfo.Content.VrContentType))
		{
			if (urlInfo.Content.ViewDegree == "2")
			{
				mode = PlayModeEnum.HalfPanorama;
			}
			else
			{
				mode = PlayModeEnum.Panorama;
			}
		}
		else
		{
			mode = PlayModeEnum.Normal;
		}
		return mode;
	}

	/// <summary>
	/// Called after a successful payment; does nothing when no play URL was ever requested.
	/// </summary>
	private void ReTryGetVideoPlayUrl()
	{
		if (!string.IsNullOrEmpty(videoPlayUrlContId))
		{
			MGPLogger.LogInfo("Retry get video play url");
			GetVideoPlayUrl(videoPlayUrlContId);
		}
	}

	/// <summary>
	/// A missing network manager is treated the same as no connection, so the no-network tip shows.
	/// </summary>
	private void CheckNetWork()
	{
		if (NetWorkManager.Instance != null && NetWorkManager.Instance.IsNetConnect) //网络可用
		{
			NoNetTips.SetActive(false);
		}
		else
		{
			if (!NoNetTips.activeSelf) NoNetTips.SetActive(true);
		}
	}

	/// <summary>
	/// On value 0 it shows the tip and pauses only when the play state is 1, then closes the menu
	/// panel. Any other value refreshes pay status and re-enables scrolling. It then reloads page
	/// data if none arrived, or resumes playback unless the user paused on purpose.
	/// </summary>
	private void OnWifiChangeCallback(AbstractNotificationMessage message)
	{
		if (message.messageName == "Changed_state_wifi_PBRequest")
		{
			if ((message as WiFiChangedMessage).value == 0) //WiFi不可用
			{
				if (!NoNetTips.activeSelf) NoNetTips.SetActive(true);
				if (MediaPlayerManager.Instance.GetPlayState() == 1)
				{
					MediaPlayerManager.Instance.Pause();
					cellview?.Play_Button.gameObject.SetActive(true);
				}
				RaldavioMenuPanel.ClosePanelAndResetAnimation();
			}
			else //网络可用
			{
				AccountManager.Instance.GetPayStatue();
				if (NoNetTips.activeSelf) NoNetTips.SetActive(false);

				scrollRectHelper.GetComponent<ScrollRect>().enabled = true;
				if (Components == null)
				{
					GetPilotPageData();
				}
				else
				{
					if (cellview != null && !cellview.initativePause)
					{
						cellview.Play_Button.gameObject.SetActive(false);
						MediaPlayerManager.Instance.Play();
					}
				}

				Updater.CheckUpdate(true);
			}
		}
	}

	/// <summary>
	/// Only the first group's id is used to fetch the carousel data; an empty or missing group list
	/// logs an error and loads nothing.
	/// </summary>
	private void GetPilotPageData()
	{
		MobileRequest.GetPageData(GlobalConstant.PageID_Pilot,
		delegate (PageModel model)
		{
			if (model?.groups != null && model.groups.Count > 0)
			{
				string path = model.groups[0].id;
				MGPLogger.LogInfo(model.groups[0].components[0].id);
				GetPilotContentData(path);
			}
			else
			{
				MGPLogger.LogError("Pilot Page data is null");
			}

		}, delegate (ZalteRia.RestException error)
		{
			MGPLogger.LogInfo(error);
		});
	}

	/// <summary>
	/// Success logs load time result "0". A failure logs its HTTP status code, or "1" when the code
	/// is 0. Only the first of these calls is sent.
	/// </summary>
	private void GetPilotContentData(string path)
	{
		MobileRequest.GetGroupData(GlobalConstant.PageID_Pilot, path,
			delegate (GroupModel model)
			{
				ksLogHomePageLoadTimeEvent("0");
				if (model?.components == null || model.components.Count == 0)
				{
					Debug.Log("Pilot Page compoents data is null");
					return;
				}

				// Data and picture URLs are both gathered from every component, so the two lists
				// line up.
				Components = model.components[0].data != null ? model.components.SelectMany(c => c.data).ToList() : null;
				// The old cells are cleared even when no data came back, leaving the scroller
				// empty in that case.
				scroller.ClearAll();
				if (Components == null) return;
				scroller.ReloadData();
				List<string> picUrls = new List<string>();
				foreach (var temp in model.components)
				{
					foreach (var ii in temp.data)
					{
						MGPLogger.LogInfo(ii.name);
						picUrls.Add(ii.pics.highResolutionV34);
					}
				}
				// The flag passed to InitScrollRect is false on the first run without the
				// PlayerPrefs key, which is then written, so later runs pass true.
				if (IsneedDown())
				{
					scrollRectHelper.InitScrollRect(picUrls, true);
				}
				else
				{
					scrollRectHelper.InitScrollRect(picUrls, false);
					SetNeeddownKey();
				}

			}, delegate (ZalteRia.RestException error)
			{
				string result = "1";
				if (error.StatusCode != 0)
				{
					result = error.StatusCode.ToString();
				}
				ksLogHomePageLoadTimeEvent(result);
				MGPLogger.LogInfo(error);
			});
	}

	public bool IsneedDown()
	{
		return PlayerPrefs.HasKey("downkey");
	}
	private void SetNeeddownKey()
	{
		PlayerPrefs.SetString("downkey", "down");
	}

	/// <summary>
	/// Any login state change resumes the cell and re-enables autoplay after OnVrModeClick turned
	/// it off; a successful login also reloads page data.
	/// </summary>
	private void LoginCallBack(AbstractNotificationMessage message)
	{
		if (message.messageName == "login_status_changed")
		{
			cellview?.OnPlayButtonClick();
			MediaPlayerManager.Instance?.SetShouldAutoplay(true);
			if (AccountManager.Instance.IsLogin)
			{
				MGPLogger.LogInfo("登录成功");
				GetPilotPageData();
			}
			else
			{
				MGPLogger.LogInfo("登录失败");
			}
		}
	}

	/// <summary>
	/// A successful payment repeats the play-URL request for the last content id, so the access
	/// check runs again with the new purchase state.
	/// </summary>
	private void PayCallBack(AbstractNotificationMessage message)
	{
		if (message.messageName == "pay_callback_message")
		{
			bool isSuccessd = (message as PayCallbaclMessage).isSuccess;
			if (isSuccessd)
			{
				MGPLogger.LogInfo("IOS pay success");
				ReTryGetVideoPlayUrl();
			}
			else
			{
				MGPLogger.LogInfo("IOS pay fail");
			}
		}

	}

	/// <summary>
	/// Before the last page, the carousel moves one page down. On the last page, nothing happens in
	/// VR mode. Otherwise the character opens in play-over mode, and a visible guide button is
	/// hidden after the character group is reset and made clickable again.
	/// </summary>
	private void OnVideoPlayEnd(int info, string end)
	{
		MGPLogger.LogInfo("VideoPlayEnd is done");
		if (scrollRectHelper.nowindex == scrollRectHelper.RawImageList.Count - 1)
		{
			if (LanmetoManager.SDK.IsVRMode)
			{
				return;
			}

			raldavioManager.OnOpenRaldavio(raldavioplaymode.playover, LocalizationTextManager.GetInstance().Get("12"));
			UserGuideManager guideManager = GetComponent<UserGuideManager>();
			if (guideManager != null && guideManager.GuaideButtonObj.activeSelf)
			{
				guideManager.ResetRaldavioButtonGroup();
				guideManager.GetComponent<SplashMovieLogicManager>().canSplashClick = true;
				raldavioManager.raldavioCanClick = true;
				raldavioManager.RaldavioEvent.xijaingButton.gameObject.transform.localPosition = new Vector3(-150, -320, 0);
				raldavioManager.talkDialogAnimation.TalkText.text = @"想要做什么呢？";
				guideManager.GuaideButtonObj.SetActive(false);
			}
		}
		else
		{
			scrollRectHelper.BtnDownGo();
		}
	}

	/// <summary>
	/// A load state of 4 maps to the loading play state, and any other value maps to playing.
	/// </summary>
	private void ChangePlayLoadingState(int media)
	{
		var state = MediaPlayerManager.Instance.GetLoadState();
		MGPLogger.LogInfo("PlayLoadingState: " + state);
		if (state == 4)
		{
			MediaPlayerManager.Instance.ChangeVideoPlayState(VideoPlayStateEnum.loading);
		}
		else
		{
			MediaPlayerManager.Instance.ChangeVideoPlayState(VideoPlayStateEnum.playing);
		}
	}

	#region 点赞

	/// <summary>
	/// The content type sent is 4 when the current video has no start time and 5 otherwise; the
	/// like count and like state requests use the same rule.
	/// </summary>
	public void GiveLike()
	{
		int requestContType = VideoSourceAdapter.currentVideo.startTime == 0 ? 4 : 5;
		MobileRequest.GiveLike(VideoSourceAdapter.currentVideo.contId,
			isSuccess =>
			{
				MGPLogger.LogInfo("GiveLike : " + (isSuccess ? "success" : "failed") + VideoSourceAdapter.currentVideo.contId);
			}, null, null, requestContType);
	}

	public void CancelLike()
	{
		int requestContType = VideoSourceAdapter.currentVideo.startTime == 0 ? 4 : 5;
		MobileRequest.CancelLike(VideoSourceAdapter.currentVideo.contId,
			isSuccess =>
			{
				MGPLogger.LogInfo("CancelLike " + (isSuccess ? "success" : "failed") + VideoSourceAdapter.currentVideo.contId);
			}, null, null, requestContType);

	}

	/// <summary>
	/// Logged-out users get no request, so the action is never invoked.
	/// </summary>
	public void CheckGiveLikeState(Action<bool> action)
	{
		if (AccountManager.Instance.IsLogin)
		{
			CheckGiveLikeStateRequest(VideoSourceAdapter.currentVideo.contId, action);
		}
	}

	private void CheckGiveLikeStateRequest(string contid, Action<bool> action)
	{
		int requestContType = VideoSourceAdapter.currentVideo.startTime == 0 ? 4 : 5;
		MobileRequest.CheckGiveLikeState(contid,
			(HasUserLikeModel model) =>
			{
				MGPLogger.LogInfo("CheckGiveLikeState Success: " + VideoSourceAdapter.currentVideo.contId);
				action?.Invoke(model.has);
			}, null, null, requestContType);
	}

	public void GetGiveLikeCount(Action<string> action)
	{
		int requestContType = VideoSourceAdapter.currentVideo.startTime == 0 ? 4 : 5;
		MobileRequest.GetGiveLikeCount(VideoSourceAdapter.currentVideo.contId,
			(int count) =>
			{
				MGPLogger.LogInfo("GetGiveLikeCount Success: " + VideoSourceAdapter.currentVideo.contId);
				action?.Invoke(count.ToString());
			}, null, null, requestContType);
	}

	#endregion

	#region 收藏操作

	/// <summary>
	/// Live content is checked with type "6", and anything else, including when no details are
	/// loaded, with "1". On error the action is not invoked.
	/// </summary>
	public void CheckUserFavorites(Action<bool> action)
	{
		string contType = "1";
		if (VideoContent != null && VideoContent.VideoProgramV2Type == VideoProgramType.Live)
		{
			contType = "6";
		}
		MobileRequest.CheckUserFavorite(VideoSourceAdapter.currentVideo.assetId, contType,
			 isYes =>
			 {
				 MGPLogger.LogError("SplashMovieLogicManager CheckUserFavoritesRequest hasFavorites :" + isYes.ToString());
				 action?.Invoke(isYes);
			 },
			(ZalteRia.RestException error) =>
			{
				MGPLogger.LogError("SplashMovieLogicManager CheckUserFavoritesRequest error: " + error);
			});
	}

	public void AddUserFavorites()
	{
		MobileRequest.AddUserFavorites(new AddUserFavoritesRequest(VideoSourceAdapter.currentVideo.contId, VideoSourceAdapter.currentVideo.assetId)
		{
			ContName = VideoSourceAdapter.currentVideo.name
		},
		isSuccess =>
		{
			MGPLogger.LogInfo("AddUserFavoritesRequest " + (isSuccess ? "success" : "failed"));
		},
		error =>
		{
			MGPLogger.LogInfo("AddUserFavoritesRequest fail:" + error);
		}
		);
	}

	#endregion

	#region 喜匠按钮点击后的行为 以及如何恢复

	// 外部出发 Open 函数
	private void JumpOutStartAction()
	{
		MGPLogger.LogInfo($"------raldavio------ SplashMovieLogicManager - JumpOutStartAction");
		ksLogRaldavioClickEvent();

		// Entering the guide menu waits half a second so the character's jump-out animation can
		// begin first. Dragging is disabled until OnReadyRaldavioLeave turns it back on.
		Invoke("OnRaldavioEnter", .5f);
	}

		/// <summary>
		/// Runs half a second after JumpOutStartAction: carousel dragging stops while the
		/// navigation menu animates in.
		/// </summary>
		private void OnRaldavioEnter()
		{
			scrollRectHelper.GetComponent<ScrollRect>().enabled = false;
			RaldavioMenuPanel.NavigationEnterAnimation();
		}
	
		/// <summary>
		/// Reverses OnRaldavioEnter, turning dragging back on as the menu animates out.
		/// </summary>
		private void OnReadyRaldavioLeave()
		{
			scrollRectHelper.GetComponent<ScrollRect>().enabled = true;
			RaldavioMenuPanel.NavigationExitAnimation();
		}
	

	#endregion

	//-------------点击入VR------------------------------
	public void EnterVr()
	{
		AudioManager.Instance.StopPlay();
		SingletonSuperMono<ISceneManager>.Instance.LoadScene(SceneName.MainScene, LoadModel.single, () =>
		{
			MGPLogger.LogInfo("先导页切换主页场景成功");
		});
	}

	#region 西匠组件
	// 喜匠组件默认状态
	public void ResetRaldavioGroupHide()
	{
		raldavioManager.SetRaldavioPosDefault();
		raldavioManager.raldavioCanClick = true;
		raldavioManager.talkDialogAnimation.CloseRaldaVioTalkDialog();
		raldavioManager.gameObject.SetActive(false);
	}

	/// <summary>
	/// Shows the character again with the daiji animator flag cleared.
	/// </summary>
	public void ResetRaldavioGroupShow()
	{
		raldavioManager.gameObject.SetActive(true);
		raldavioManager.animator.SetBool("daiji", false);
	}


	#endregion

	#region 快手统计
	
	/// <summary>
	/// Sends a click statistic tagged with the pilot page id.
	/// </summary>
	private void ksLogRaldavioClickEvent()
	{
		MGPStatistics.SendCustomEvent(new RaldavioClickEvent
		{
			@params = new RaldavioClickEvent.EventParams()
			{
				location = GlobalConstant.PageID_Pilot
			}
		});
	}

	private bool hasLogHomePageLoadTime = false;
	/// <summary>
	/// The hasLogHomePageLoadTime flag makes this send at most once. Load time is now minus app
	/// start in milliseconds: a start of 1000 and a now of 4500 give 3500. The event goes out
	/// inside the local IP callback, so it is sent only when that callback runs.
	/// </summary>
	private void ksLogHomePageLoadTimeEvent(string result)
	{
		if (hasLogHomePageLoadTime)
		{
			return;
		}

		hasLogHomePageLoadTime = true;

		long applicationStartTime = MGVRRouter.getApplicationStartTimeInterval();
		long interval = MethodUtils.GetTimeStampMiliseconds() - applicationStartTime;
		long loadTime = interval;
		string networkType = MethodUtils.GetCurrentNetworkType();
		string account = "";
		if (AccountManager.Instance.IsLogin)
		{
			account = AccountManager.Instance.secondTokenData.mobile;
		}
		MethodUtils.GetLocalIP((localIP) =>
		{
			MGPStatistics.SendQualityEvent(new HomePageLoadTimeEvent
			{
				result = result,
				loadTime = loadTime.ToString(),
				totalLoadTime = loadTime.ToString(),
				account = account,
				networkType = networkType,
				localDns = localIP
			});
		});
	}
	#endregion

	#region VRmode 按下返回键
	/// <summary>
	/// On Escape the Android activity is finished rather than navigating back.
	/// </summary>
	private void OnBackPressed()
	{
		MGPLogger.LogInfo("Application quite when press back key");
		MGVRAndroidRouter.finishActivity();
	}

	/// <summary>
	/// On resume while isLoginState is true, a native-view-return notification is posted.
	/// </summary>
	void OnApplicationPause(bool pause)
	{
		if (!pause && isLoginState)
		{
			NotificationCenter.Instance.PostNotification(new NativeViewReturnMessage(""), PostMessageType.Business);
		}
	}
	#endregion

	#region video resolution
	/// <summary>
	/// Commits the resolution held in rateTypeTemp to the current video and notifies listeners; the
	/// change counts as done only at this point.
	/// </summary>
	private void OnChangeQualityFinish(int media)
	{
		MGPLogger.LogInfo("ChangeQualityFinish");
		currentResolutionType = rateTypeTemp;
		VideoSourceAdapter.currentVideo.SetResolutionType(currentResolutionType);
		OnChangeVideoResolutionSuccess?.Invoke(currentResolutionType);
		IsRateChanging = false;
	}

	/// <summary>
	/// Leaves currentResolutionType unchanged and clears IsRateChanging.
	/// </summary>
	private void OnChangeQualityFailed(int media)
	{
		MGPLogger.LogInfo("ChangeQualityFailed");
		OnChangeVideoResolutionFailed?.Invoke();
		IsRateChanging = false;
	}

	public Action<ResolutionType> OnChangeVideoResolutionSuccess;
	public Action OnChangeVideoResolutionFailed;

	public ResolutionType currentResolutionType = ResolutionType.Fluent;
	private ResolutionType rateTypeTemp;
	/// <summary>
	/// Uses the first URL entry whose rate type matches, for example resolution value 2 against
	/// RateType 2. The choice stays pending in rateTypeTemp until the player reports completion,
	/// and the failure callback fires when no entry matches.
	/// </summary>
	public void ChangeVideoResolution(ResolutionType resolutionType)
	{
		foreach (var temp in VideoSourceAdapter.currentVideo.urlinfos)
		{
			if (temp.RateType == (int)resolutionType)
			{
				string url = "";
				if (!string.IsNullOrEmpty(temp.Url))
				{
					url = temp.Url;
				}
				rateTypeTemp = resolutionType;
				if (VideoSourceAdapter.currentVideo != null)
				{
					VideoSourceAdapter.currentVideo.SetM3U8Info(Singleton<GetPackageMasterM3u8Info>.Instance.GettPackageMasterM3u8Info(VideoUrlInfo.UrlInfos));
				}
				MediaPlayerManager.Instance.ChangeResolution(url);
				return;
			}
		}
		OnChangeVideoResolutionFailed?.Invoke();
	}
	#endregion

	#region UI state machine
	SplashVideoUIStateMachine UiStateMachine { get; set; }
	Dictionary<VideoUIStateEnum, IState<SplashMovieLogicManager>> videoUIStateDic;
	/// <summary>
	/// Builds the three UI states and the machine once; repeated calls keep the existing instances.
	/// </summary>
	private void InitVideoUIStateMachineDic()
	{
		if (videoUIStateDic == null)
		{
			videoUIStateDic = new Dictionary<VideoUIStateEnum, IState<SplashMovieLogicManager>>();
			videoUIStateDic.Add(VideoUIStateEnum.show, new SplashVideoShowUIState());
			videoUIStateDic.Add(VideoUIStateEnum.hide, new SplashVideoHideUIState());
			videoUIStateDic.Add(VideoUIStateEnum.@lock, new SplashVideoLockUIState());
		}
		if (UiStateMachine == null)
		{
			UiStateMachine = new SplashVideoUIStateMachine();
		}
	}

	public void ChangeVideoUIState(VideoUIStateEnum videoUIState)
	{
		UiStateMachine.ChangeState(videoUIState);
	}

	/// <summary>
	/// Does nothing when the state machine has not been created yet.
	/// </summary>
	public void UpdateUIMachine()
	{
		UiStateMachine?.Breathe();
	}

	#endregion

	#region VR模式下调整先导页
	/// <summary>
	/// Shows exactly one of the two canvases and returns the video UI to the show state.
	/// </summary>
	public void ChangeVrMode(bool isVr)
	{
		NormalCanvas.gameObject.SetActive(!isVr);
		CardboardCanvas.gameObject.SetActive(isVr);
		ChangeVideoUIState(VideoUIStateEnum.show);
	}

	public void OnExitVr()
	{
		ChangeVrMode(false);
	}
	#endregion
}
