/*
 * The singleton's Init finds or adds the player wrapper and the rendering controller, installs a
 * phone player and subscribes to the prepare, end and error events. Init(playSources) then
 * supplies the source table and registers the native quality listener. AnalizeVideo picks the
 * source for VideoSourceAdapter.currentVideo, sets the meshes and asks that source to request its
 * url; PlayVideo loads a url into the phone player. Player events come back through
 * OnPlayerPrepare, OnPlayerEnd and OnPlayerError, which apply pending seeks, autoplay and loop
 * settings and raise the public callbacks. The load state, the play-end flag and a pending
 * resolution-switch position are kept here between those calls.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 手机播放(播放窗口、开屏、首页预览)共用的播放器管理: 持有播放源, 由当前视频(VideoSourceAdapter)
/// 选择播放源解析并播放; 通过 JalreLiaPlayer 驱动播放器, 管理播放网格、画面比例与尺寸, 并把播放器
/// 事件转成播放状态回调(加载状态 4 表示缓冲中; 播放状态值见 MediaPlayerPlayState)。
/// </summary>
public class MediaPlayerManager : SingletonMono<MediaPlayerManager>
{
    //加载状态: 未知、可播放、可流畅播放、缓冲中
    public const int LoadStateUnknown = 0;
    /// <summary>
    /// These are bit flags. After prepare the state is Playable | PlaythroughOK, which is 3; while
    /// loading it is Stalled, which is 4.
    /// </summary>
    public const int LoadStatePlayable = 1;
    public const int LoadStatePlaythroughOK = 2;
    public const int LoadStateStalled = 4;

    /// <summary>
    /// The wrapper drives whichever IMediaPlayer it was last given through Init.
    /// </summary>
    public JalreLiaPlayer mediaPlayer;
    // 手机播放的播放器; THEATRE 共用 JalreLiaPlayer 并换上它自己的
    private IMediaPlayer phonePlayer;
    [Tooltip("播放网格, 按 PlayModeEnum 顺序: 普通、360、180、8K、鱼眼、立方体")]
    public List<GameObject> mediaPlayerMeshList = new List<GameObject>();
    public GameObject playerMeshContainer;
    public GameObject planeCenter;
    public Transform tvScaleTransform;
    public Transform videoRatioTransform;
    public Transform videoScaleTransform;
    //播控标
    public SpriteRenderer LormeroLogo;

    public AbstractPlayerSource currentPlayerSource;
    public PlayMode currentPlayMode = new PlayMode();

    #region 播放器回调
    public Action<int> OnPreparedToPlayDidChange;
    public Action<int> OnPlaybackStateDidChange;
    public Action<int> OnLoadStateDidChange;
    public Action<int> OnFirstVideoFrameRendered;
    public Action<int> OnNaturalSizeDidChange;
    public Action<int, string> OnPlaybackDidFinish;
    public Action<int, int> OnChangeQualityFinish;
    public Action<int> OnChangeQualityFailed;
    public Action<int, string> OnReceiveMetaData;
    public Action<string> OnHandleSQMEvent;
    public Action<bool> OnLoadingState;
    #endregion

    /// <summary>
    /// Null until Init(playSources) runs. IsInit reads this, and GetPlayerSourceByType returns null
    /// before then.
    /// </summary>
    private Dictionary<PlaySourceEnum, AbstractPlayerSource> playSourceDic;
    private MediaPlayerCtrl mediaPlayerCtrl;
    private VideoCallbackListenerProxy videoCallbackListenerProxy;
    private VideoPlayStateEnum currentVideoPlayState = VideoPlayStateEnum.unknown;
    private int loadState = LoadStateUnknown;
    private bool shouldAutoplay = true;
    private bool isLoop;
    private bool isPlayEnd;
    //切换清晰度时记下的播放位置, -1 表示没有在切换
    private float changeResolutionTime = -1;
    private Vector3 defaultTvScale = Vector3.one;
    private Vector3 defaultRatioScale = Vector3.one;
    private Vector3 defaultVideoScale = Vector3.one;
    /// <summary>
    /// Download-speed sampling state: the last cumulative byte count (-1 before the first sample),
    /// its time, and the last computed speed, which is returned whenever a new one cannot be
    /// computed.
    /// </summary>
    private long lastTrafficBytes = -1;
    private float lastTrafficTime;
    private int downloadSpeed;

    public bool IsInit
    {
        get { return playSourceDic != null; }
    }

    public PlayModeEnum CurrentPlayMode
    {
        get { return currentPlayMode.GetPlayMode(); }
    }

    protected override void Init()
    {
        // Default scales are captured once here, so ResetPlayerMesh and the ratio and scale
        // setters work relative to the scene's starting scales.
        if (tvScaleTransform != null) defaultTvScale = tvScaleTransform.localScale;
        if (videoRatioTransform != null) defaultRatioScale = videoRatioTransform.localScale;
        if (videoScaleTransform != null) defaultVideoScale = videoScaleTransform.localScale;

        if (mediaPlayer == null)
        {
            // Falls back to the existing player singleton, then to a new component on this object,
            // so mediaPlayer is set by the end of Init.
            mediaPlayer = SingletonMono<JalreLiaPlayer>.Instance;
            if (mediaPlayer == null)
            {
                mediaPlayer = gameObject.AddComponent<JalreLiaPlayer>();
            }
        }
        // 手机播放使用 Easy Movie Texture 渲染; 场景中没有它的 MediaPlayerCtrl 时加在本物体上.
        // JalreLiaPlayer 里可能还是 THEATRE 留下的播放器, 所以总是换上手机的
        mediaPlayerCtrl = UnityEngine.Object.FindObjectOfType<MediaPlayerCtrl>();
        if (mediaPlayerCtrl == null)
        {
            mediaPlayerCtrl = gameObject.AddComponent<MediaPlayerCtrl>();
        }
        phonePlayer = new EasyMoviePlayer();
        mediaPlayer.Init(phonePlayer);
        mediaPlayer.RegistOnPreareEvent(OnPlayerPrepare);
        mediaPlayer.RegistOnEndEvent(OnPlayerEnd);
        mediaPlayer.RegistOnVideoErrorEvent(OnPlayerError);
        // The shader is applied only when all three materials are assigned.
        if (mediaPlayer.centerMaterial != null && mediaPlayer.leftMaterial != null && mediaPlayer.rightMaterial != null)
        {
            mediaPlayer.SetPlayerMaterialShader();
        }
    }

    /// <summary>
    /// 设置播放源; 同时把原生播放器的质量上报(SQM)回调交给 OnHandleSQMEvent
    /// </summary>
    public void Init(Dictionary<PlaySourceEnum, AbstractPlayerSource> playSources)
    {
        // playSources must not be null, because TryGetValue is called on it directly.
        playSourceDic = playSources;
        // The current source starts as the None entry. If the table has no such entry it becomes
        // null, and Seek then seeks the player directly.
        playSources.TryGetValue(PlaySourceEnum.None, out currentPlayerSource);
        // The proxy is created once and reused. Its SQM handler reads OnHandleSQMEvent when each
        // event arrives, so callbacks set later, or cleared by CleanPlayerCallBack, still take
        // effect.
        if (videoCallbackListenerProxy == null)
        {
            videoCallbackListenerProxy = new VideoCallbackListenerProxy();
            videoCallbackListenerProxy.handleSQMEvent = eventData => OnHandleSQMEvent?.Invoke(eventData);
        }
        // The same listener is handed over again through CallStatic on every Init call.
        IxvoRa.Class.Singleton<JavaObjectContainer>.Instance.MGPlayer.CallStatic("SetMGPlayerListener", new object[] { videoCallbackListenerProxy });
    }

    public AbstractPlayerSource GetPlayerSourceByType(PlaySourceEnum playSource)
    {
        if (playSourceDic == null)
        {
            return null;
        }
        AbstractPlayerSource source;
        playSourceDic.TryGetValue(playSource, out source);
        return source;
    }

    /// <summary>
    /// 按当前视频选择播放源, 按视频的播放模式与格式设置网格, 再由播放源请求播放
    /// </summary>
    public void AnalizeVideo()
    {
        // The state becomes prepare before any check, so OnLoadingState(false) is raised even when
        // no video or source is found.
        ChangeVideoPlayState(VideoPlayStateEnum.prepare);
        VideoSource videoSource = VideoSourceAdapter.currentVideo;
        if (videoSource == null)
        {
            Debug.Log("Do not have Video Source To Analize!!!");
            return;
        }
        AbstractPlayerSource source = GetPlayerSourceByType(videoSource.sourceEnum);
        if (source == null)
        {
            Debug.LogError("PlayerSource not exist: " + videoSource.sourceEnum);
            return;
        }
        Debug.Log($"AnalizeVideo:{videoSource.sourceEnum} seekTime:{videoSource.seekTime}");
        // The source is stored before RequestCurrentSource, so Seek and later calls reach the
        // newly chosen source.
        currentPlayerSource = source;
        // -1 means no start position. Any other value, including 0, is stored as nextSeekTime,
        // though OnPlayerPrepare seeks only for values above 0.
        if (videoSource.seekTime != -1)
        {
            mediaPlayer.nextSeekTime = videoSource.seekTime;
        }
        SetPlayVideoMeshType(videoSource.mode, videoSource.playType);
        currentPlayerSource.RequestCurrentSource();
    }

    public void PlayVideo(string url)
    {
        isPlayEnd = false;
        // Every load clears any pending resolution switch. ChangeResolution sets its saved time
        // only after this call returns, so that value survives.
        changeResolutionTime = -1;
        if (playerMeshContainer != null)
        {
            playerMeshContainer.SetActive(true);
        }
        // THEATRE 换上过它自己的播放器时, 先换回手机的
        if (mediaPlayer.GetCurrentMediaPlayer() != phonePlayer)
        {
            mediaPlayer.Init(phonePlayer);
        }
        mediaPlayer.Load(url);
        // The load state is reported as stalled (4) until OnPlayerPrepare moves it to 3.
        SetLoadState(LoadStateStalled);
    }

    /// <summary>
    /// 换成另一清晰度的地址, 加载完成后回到原来的播放位置
    /// </summary>
    public void ChangeResolution(string url)
    {
        if (string.IsNullOrEmpty(url))
        {
            // An empty or null url fails at once with code 0, and the current playback is left
            // untouched.
            OnChangeQualityFailed?.Invoke(0);
            return;
        }
        // The position is read before PlayVideo replaces the stream. Example: a switch at 95.5 s
        // reloads the stream, then OnPlayerPrepare seeks back to 95.5 and fires
        // OnChangeQualityFinish(0, 0).
        float currentTime = mediaPlayer.GetCurrentTime();
        PlayVideo(url);
        changeResolutionTime = currentTime;
    }

    public void Play()
    {
        isPlayEnd = false;
        mediaPlayer.Play();
        // The state callback fires right after the command, with whatever state the player reports
        // at that moment.
        OnPlaybackStateDidChange?.Invoke(GetPlayState());
    }

    public void Pause()
    {
        mediaPlayer.Pause();
        OnPlaybackStateDidChange?.Invoke(GetPlayState());
    }

    public void Stop()
    {
        mediaPlayer.Stop();
        // Resets the load state to unknown, raising OnLoadStateDidChange(0) if it was anything
        // else.
        SetLoadState(LoadStateUnknown);
        OnPlaybackStateDidChange?.Invoke(GetPlayState());
    }

    /// <summary>
    /// 按进度(0-1)定位, 由当前播放源换算(点播为总时长的比例, 直播为时移)
    /// </summary>
    public void Seek(float value)
    {
        isPlayEnd = false;
        if (currentPlayerSource != null)
        {
            currentPlayerSource.Seek(value);
        }
        else
        {
            // Without a source the value is a fraction of the total time: 0.25 of a 200 s video
            // seeks to 50 s.
            mediaPlayer.Seek(mediaPlayer.GetTotalTime() * value);
        }
    }

    public int GetPlayState()
    {
        return mediaPlayer.GetPlayState();
    }

    public int GetLoadState()
    {
        return loadState;
    }

    public bool IsPlayEnd()
    {
        return isPlayEnd;
    }

    public void ChangeVideoPlayState(VideoPlayStateEnum videoPlayState)
    {
        currentVideoPlayState = videoPlayState;
        // Only the loading state turns the indicator on; every other state, prepare included,
        // passes false.
        OnLoadingState?.Invoke(videoPlayState == VideoPlayStateEnum.loading);
    }

    public void SetShouldAutoplay(bool autoplay)
    {
        shouldAutoplay = autoplay;
    }

    public void SetLoop(bool loop)
    {
        isLoop = loop;
    }

    public void SetPlaybackRate(float rate)
    {
        mediaPlayer.Speed = rate;
        if (mediaPlayerCtrl != null)
        {
            mediaPlayerCtrl.SetSpeed(rate);
        }
    }

    public void SetPlaybackVolume(float volume)
    {
        if (mediaPlayerCtrl != null)
        {
            mediaPlayerCtrl.SetVolume(volume);
        }
    }

    /// <summary>
    /// 下载速度(bit/s), 由播放器累计下载字节数的变化算出
    /// </summary>
    public int GetDownloadSpeed()
    {
        IMediaPlayer player = mediaPlayer.GetCurrentMediaPlayer();
        long bytes;
        // If the player's traffic string does not parse, the previous speed is returned and the
        // baseline is left as it was.
        if (player == null || !long.TryParse(player.GetTrafficDataStat(), out bytes))
        {
            return downloadSpeed;
        }
        float now = Time.realtimeSinceStartup;
        // A sample is used only when there is a previous count, the count has not gone down and
        // time has moved on. Otherwise the old speed is kept and the new count becomes the
        // baseline. Example: 1,000,000 more bytes over 2 s gives 1,000,000 × 8 / 2 = 4,000,000
        // bit/s.
        if (lastTrafficBytes >= 0 && bytes >= lastTrafficBytes && now > lastTrafficTime)
        {
            downloadSpeed = (int)((bytes - lastTrafficBytes) * 8 / (now - lastTrafficTime));
        }
        lastTrafficBytes = bytes;
        lastTrafficTime = now;
        return downloadSpeed;
    }

    #region 播放网格与画面
    public void SetPlayMode(PlayModeEnum playMode)
    {
        // Keeps the current play type and changes only the mesh.
        SetPlayVideoMeshType(playMode, currentPlayMode.GetPlayType());
    }

    /// <summary>
    /// 按播放模式显示对应的网格, 按播放格式设置贴图区域(3D 视频单眼显示左/上半幅)
    /// </summary>
    public void SetPlayVideoMeshType(PlayModeEnum playMode, PlayTypeEnum playType)
    {
        currentPlayMode.Set(playMode, playType);
        if (playerMeshContainer != null)
        {
            playerMeshContainer.SetActive(true);
        }
        // NearEye has no mesh of its own and uses the Normal one. Every other mode uses its enum
        // value as the list index.
        int meshIndex = playMode == PlayModeEnum.NearEye ? (int)PlayModeEnum.Normal : (int)playMode;
        for (int i = 0; i < mediaPlayerMeshList.Count; i++)
        {
            if (mediaPlayerMeshList[i] != null)
            {
                mediaPlayerMeshList[i].SetActive(i == meshIndex);
            }
        }

        Vector2 scale = Vector2.one;
        Vector2 leftOffset = Vector2.zero;
        Vector2 rightOffset = Vector2.zero;
        // Left-right 3D shows half the width per eye, with the right eye offset by 0.5. Top-bottom
        // shows half the height, and the 0.5 offset puts the left eye and the centre on the upper
        // half. 2D keeps scale 1 and zero offsets.
        switch (playType)
        {
            case PlayTypeEnum.ThreeD_LeftRight:
                scale = new Vector2(0.5f, 1f);
                rightOffset = new Vector2(0.5f, 0f);
                break;
            case PlayTypeEnum.ThreeD_TopBottom:
                scale = new Vector2(1f, 0.5f);
                leftOffset = new Vector2(0f, 0.5f);
                break;
        }
        SetMaterialTexture(mediaPlayer.centerMaterial, leftOffset, scale);
        SetMaterialTexture(mediaPlayer.leftMaterial, leftOffset, scale);
        SetMaterialTexture(mediaPlayer.rightMaterial, rightOffset, scale);
    }

    /// <summary>
    /// 由视频元数据中的立体模式(0 平面, 1 左右, 2 上下)得出播放格式并应用
    /// </summary>
    public PlayTypeEnum GetRealPlayType(int stereoMode)
    {
        // Any value other than 1 or 2 gives TwoD. The current mode is kept, and the meshes are
        // updated before the type is returned.
        PlayTypeEnum playType = PlayTypeEnum.TwoD;
        if (stereoMode == 1)
        {
            playType = PlayTypeEnum.ThreeD_LeftRight;
        }
        else if (stereoMode == 2)
        {
            playType = PlayTypeEnum.ThreeD_TopBottom;
        }
        SetPlayVideoMeshType(currentPlayMode.GetPlayMode(), playType);
        return playType;
    }

    public void ResetPlayerMesh()
    {
        SetPlayVideoMeshType(PlayModeEnum.Normal, PlayTypeEnum.TwoD);
        if (tvScaleTransform != null) tvScaleTransform.localScale = defaultTvScale;
        if (videoRatioTransform != null) videoRatioTransform.localScale = defaultRatioScale;
        if (videoScaleTransform != null) videoScaleTransform.localScale = defaultVideoScale;
    }

    /// <summary>
    /// 清掉网格上的上一帧画面
    /// </summary>
    public void ClearMediaMeshTexture()
    {
        if (mediaPlayer == null)
        {
            return;
        }
        if (mediaPlayer.centerMaterial != null) mediaPlayer.centerMaterial.mainTexture = null;
        if (mediaPlayer.leftMaterial != null) mediaPlayer.leftMaterial.mainTexture = null;
        if (mediaPlayer.rightMaterial != null) mediaPlayer.rightMaterial.mainTexture = null;
    }

    public void SetTvSize(Vector3 size)
    {
        if (tvScaleTransform != null)
        {
            tvScaleTransform.localScale = size;
        }
    }

    /// <summary>
    /// 画面比例: 默认按视频宽高(未知时 16:9), 网格本身为 16:9
    /// </summary>
    public void SetPlayRatio(PlayRatioEnum playRatio)
    {
        // Ratios are relative to 16:9, the mesh's own shape. Example: a 1920×800 video gives 2.4,
        // so x becomes defaultRatioScale.x × 2.4 / 1.778, about 1.35 times. 4:3 gives 0.75 times;
        // an unknown size or any other option keeps 1.
        float ratio = 16f / 9f;
        switch (playRatio)
        {
            case PlayRatioEnum.Default:
                float width = mediaPlayer.GetCurrentMediaPlayer() != null ? mediaPlayer.GetWidth() : 0;
                float height = mediaPlayer.GetCurrentMediaPlayer() != null ? mediaPlayer.GetHeight() : 0;
                if (width > 0 && height > 0)
                {
                    ratio = width / height;
                }
                break;
            case PlayRatioEnum.Ratio_43:
                ratio = 4f / 3f;
                break;
        }
        if (videoRatioTransform != null)
        {
            videoRatioTransform.localScale = new Vector3(defaultRatioScale.x * ratio / (16f / 9f), defaultRatioScale.y, defaultRatioScale.z);
        }
    }

    public void SetPlayScale(PlayScaleEnum playScale)
    {
        // Options not listed keep scale 1, which restores the captured default.
        float scale = 1f;
        switch (playScale)
        {
            case PlayScaleEnum.Scale_110:
                scale = 1.1f;
                break;
            case PlayScaleEnum.Scale_90:
                scale = 0.9f;
                break;
            case PlayScaleEnum.Scale_80:
                scale = 0.8f;
                break;
        }
        if (videoScaleTransform != null)
        {
            videoScaleTransform.localScale = defaultVideoScale * scale;
        }
    }

    private static void SetMaterialTexture(Material material, Vector2 offset, Vector2 scale)
    {
        if (material == null)
        {
            return;
        }
        material.mainTextureOffset = offset;
        material.mainTextureScale = scale;
    }
    #endregion

    /// <summary>
    /// 去掉所有外部注册的播放回调
    /// </summary>
    public void CleanPlayerCallBack()
    {
        // Only the public actions are cleared; the internal handlers registered with mediaPlayer
        // in Init stay in place.
        OnPreparedToPlayDidChange = null;
        OnPlaybackStateDidChange = null;
        OnLoadStateDidChange = null;
        OnFirstVideoFrameRendered = null;
        OnNaturalSizeDidChange = null;
        OnPlaybackDidFinish = null;
        OnChangeQualityFinish = null;
        OnChangeQualityFailed = null;
        OnReceiveMetaData = null;
        OnHandleSQMEvent = null;
        OnLoadingState = null;
    }

    private void SetLoadState(int state)
    {
        // Repeated values are dropped, so listeners hear each load-state change only once.
        if (loadState == state)
        {
            return;
        }
        loadState = state;
        OnLoadStateDidChange?.Invoke(loadState);
    }

    private void OnPlayerPrepare()
    {
        // With autoplay off, the player pauses right after prepare; the seek logic and callbacks
        // still run.
        if (!shouldAutoplay)
        {
            mediaPlayer.Pause();
        }
        // A pending resolution switch takes priority over nextSeekTime, which is then left for a
        // later load.
        if (changeResolutionTime >= 0)
        {
            mediaPlayer.Seek(changeResolutionTime);
            changeResolutionTime = -1;
            OnChangeQualityFinish?.Invoke(0, 0);
        }
        else if (mediaPlayer.nextSeekTime > 0)
        {
            mediaPlayer.Seek(mediaPlayer.nextSeekTime);
            mediaPlayer.nextSeekTime = 0;
        }
        // The frame-rendered and size events are raised here with 0 at prepare time, not from
        // separate player events.
        OnPreparedToPlayDidChange?.Invoke(1);
        OnFirstVideoFrameRendered?.Invoke(0);
        OnNaturalSizeDidChange?.Invoke(0);
        SetLoadState(LoadStatePlayable | LoadStatePlaythroughOK);
        OnPlaybackStateDidChange?.Invoke(GetPlayState());
    }

    private void OnPlayerEnd()
    {
        // Looping replays without setting isPlayEnd or raising any finish callback.
        if (isLoop)
        {
            mediaPlayer.RePlay();
            return;
        }
        isPlayEnd = true;
        ChangeVideoPlayState(VideoPlayStateEnum.end);
        OnPlaybackStateDidChange?.Invoke(GetPlayState());
        OnPlaybackDidFinish?.Invoke(0, "end");
    }

    private void OnPlayerError(MediaPlayerCtrl.MEDIAPLAYER_ERROR errorCode, MediaPlayerCtrl.MEDIAPLAYER_ERROR errorCodeExtra)
    {
        Debug.LogError($"MediaPlayer error: {errorCode} {errorCodeExtra}");
        // OnChangeQualityFailed is raised only while a switch is pending; other errors are only
        // logged.
        if (changeResolutionTime >= 0)
        {
            changeResolutionTime = -1;
            OnChangeQualityFailed?.Invoke((int)errorCode);
        }
    }

    /// <summary>
    /// 当前播放网格的模式与格式
    /// </summary>
    public class PlayMode
    {
        /// <summary>
        /// Starts as Normal 2D and is written only through Set, which SetPlayVideoMeshType calls.
        /// </summary>
        private PlayModeEnum playMode = PlayModeEnum.Normal;
        private PlayTypeEnum playType = PlayTypeEnum.TwoD;

        public PlayModeEnum GetPlayMode()
        {
            return playMode;
        }

        public PlayTypeEnum GetPlayType()
        {
            return playType;
        }

        public void Set(PlayModeEnum playMode, PlayTypeEnum playType)
        {
            this.playMode = playMode;
            this.playType = playType;
        }
    }
}
