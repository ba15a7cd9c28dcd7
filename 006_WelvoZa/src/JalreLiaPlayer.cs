/*
 * Singleton wrapper around one IMediaPlayer. Most calls are passed straight to that player. The
 * class keeps its own playState, which is Stopped after Init, Load, Stop or end of media, Playing
 * after Play or prepare, and Paused after Pause. While the state is Playing, Update reports
 * current and total time every frame. Init must run before any other method, because they all use
 * currentMediaPlayer. Live streams are seeked by reloading the URL with a playseek time.
 */
using System;
using UnityEngine;

public class JalreLiaPlayer : SingletonMono<JalreLiaPlayer>
{
    public string mCurrentPlayUrl = string.Empty;

    //shader选择
    public Shader svrPlayerShader;
    public Shader centerPlayerShader;
    public Shader leftPlayerShader;
    public Shader rightPlayerShader;

    //material赋值
    public Material centerMaterial;
    public Material leftMaterial;
    public Material rightMaterial;

    private IMediaPlayer currentMediaPlayer;


    public float mCurrentPlayTime;
    public float mLastPlayTime;
    public float mLoadingCountDown;
    public float breakPointTime;
    public float notNetPointTime;
    public float nextSeekTime;

    /// <summary>
    /// Last live seek in milliseconds. Load resets it to 0 and LoadLive sets it.
    /// </summary>
    private long liveSeekTime;//直播的快进快退进度

    //播放速度(倍速)
    public float Speed = 1f;

    //播放中每帧回调(当前时间, 总时间), 毫秒
    public Action<float, float> PlayVideoTimeChangeAction;

    //播放状态, 值同 MediaPlayerPlayState
    private int playState = (int)MediaPlayerPlayState.Stopped;


    /// <summary>
    /// Unhooks the previous player so that its events no longer change playState, then hooks the
    /// new one. A null player throws when its events are subscribed.
    /// </summary>
    public void Init(IMediaPlayer player)
    {
        if (this.currentMediaPlayer != null)
        {
            this.currentMediaPlayer.OnPrepare -= OnPlayerPrepare;
            this.currentMediaPlayer.OnEnd -= OnPlayerEnd;
        }
        this.currentMediaPlayer = player;
        this.currentMediaPlayer.OnPrepare += OnPlayerPrepare;
        this.currentMediaPlayer.OnEnd += OnPlayerEnd;
        this.playState = (int)MediaPlayerPlayState.Stopped;
    }

    public IMediaPlayer GetCurrentMediaPlayer()
    {
        return this.currentMediaPlayer;
    }

    /// <summary>
    /// The state stays Stopped until the player raises OnPrepare.
    /// </summary>
    public void Load(string uri)
    {
        this.liveSeekTime = 0;
        this.mCurrentPlayUrl = uri;
        this.playState = (int)MediaPlayerPlayState.Stopped;
        this.currentMediaPlayer.Load(uri);
    }

    /// <summary>
    /// 从头重新播放当前地址(播放结束后播放器可能已释放, 所以重新加载)
    /// </summary>
    public void RePlay()
    {
        if (string.IsNullOrEmpty(this.mCurrentPlayUrl))
        {
            return;
        }
        Load(this.mCurrentPlayUrl);
    }

    /// <summary>
    /// 直播视频拖动获得的快进快退
    /// </summary>
    /// <param name="seekTime"></param>
    public void LoadLive(long seekTime)
    {
        this.liveSeekTime = seekTime;
        long totalSec = seekTime / 1000; //总秒
        string sec = (totalSec % 60).ToString("00"); //秒
        string min = (totalSec / 60 % 60).ToString("00"); //分
        string hour = (totalSec / 3600 % 24).ToString("00"); //小时
        string loadUrl = seekTime == 0 ? this.mCurrentPlayUrl : this.mCurrentPlayUrl + "&playseek=" + hour + min + sec;
        Debug.Log("loadLive url : " + loadUrl);
        this.playState = (int)MediaPlayerPlayState.Stopped;
        this.currentMediaPlayer.Load(loadUrl);
    }

    public void Play()
    {
        this.currentMediaPlayer.Play();
        this.playState = (int)MediaPlayerPlayState.Playing;
    }

    public void Pause()
    {
        this.currentMediaPlayer.Pause();
        this.playState = (int)MediaPlayerPlayState.Paused;
    }

    public void Stop()
    {
        this.currentMediaPlayer.Stop();
        this.playState = (int)MediaPlayerPlayState.Stopped;
    }

    public int GetPlayState()
    {
        return this.playState;
    }

    /// <summary>
    /// Seeking leaves playState unchanged.
    /// </summary>
    public void Seek(float time)
    {
        this.currentMediaPlayer.Seek(time);
    }

    public long GetLiveSeekTime()
    {
        return this.liveSeekTime;
    }

    public float GetCurrentTime()
    {
        return this.currentMediaPlayer.GetCurrentTime();
    }

    public float GetTotalTime()
    {
        return this.currentMediaPlayer.GetTotalTime();
    }


    public float GetHeight()
    {
        return this.currentMediaPlayer.GetHeight();
    }

    public float GetWidth()
    {
        return this.currentMediaPlayer.GetWidth();
    }


    public void GetTrafficDataStat()
    {
        this.currentMediaPlayer.GetTrafficDataStat();
    }

    public void GetStatisticsPeriodDownloadInfos()
    {
        this.currentMediaPlayer.GetStatisticsPeriodDownloadInfos();
    }


    public void SetPlayerMaterialShader()
    {
        this.currentMediaPlayer.SetPlayerMaterialShader();
    }

    public bool NeedToSetTextureOffSet()
    {
        return this.currentMediaPlayer.NeedToSetTextureOffSet();
    }

    /// <summary>
    /// These Regist and UnRegist methods act on the current player only. Handlers stay on the old
    /// player after Init swaps it, so unregister them before swapping.
    /// </summary>
    public void RegistOnPreareEvent(Action action)
    {
        this.currentMediaPlayer.OnPrepare += action;
    }

    public void UnRegistOnPrepareEvent(Action action)
    {
        this.currentMediaPlayer.OnPrepare -= action;
    }

    public void RegistOnEndEvent(Action action)
    {
        this.currentMediaPlayer.OnEnd += action;
    }

    public void UnRegistOnEndEvent(Action action)
    {
        this.currentMediaPlayer.OnEnd -= action;
    }

    public void RegistOnVideoErrorEvent(Action<MediaPlayerCtrl.MEDIAPLAYER_ERROR, MediaPlayerCtrl.MEDIAPLAYER_ERROR> action)
    {
        this.currentMediaPlayer.OnVideoError += action;
    }
    public void UnRegistOnVideoErrorEvent(Action<MediaPlayerCtrl.MEDIAPLAYER_ERROR, MediaPlayerCtrl.MEDIAPLAYER_ERROR> action)
    {
        this.currentMediaPlayer.OnVideoError -= action;
    }

    /// <summary>
    /// Marks the state as Playing when the player reports it is prepared, even if Play was not
    /// called.
    /// </summary>
    private void OnPlayerPrepare()
    {
        this.playState = (int)MediaPlayerPlayState.Playing;
    }

    private void OnPlayerEnd()
    {
        this.playState = (int)MediaPlayerPlayState.Stopped;
    }

    /// <summary>
    /// Nothing is reported while paused, stopped, or before Init.
    /// </summary>
    private void Update()
    {
        if (this.currentMediaPlayer != null && this.playState == (int)MediaPlayerPlayState.Playing)
        {
            PlayVideoTimeChangeAction?.Invoke(GetCurrentTime(), GetTotalTime());
        }
    }

}
