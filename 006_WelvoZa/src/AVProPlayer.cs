/*
 * Adapts the scene's AVPro MediaPlayer to the IMediaPlayer interface, so callers can load, play,
 * pause, seek and query it without touching AVPro types. The constructor finds the scene's
 * MediaPlayer and registers one listener, whose closure reaches this wrapper only through a weak
 * reference; the finalizer removes that listener. AVPro events become the OnPrepare and OnEnd
 * actions. Each query returns 0 while AVPro's Control or Info object is null.
 */
using RenderHeads.Media.AVProVideo;
using System;
using UnityEngine;
using UnityEngine.Events;
public class AVProPlayer : IMediaPlayer
{
    public RenderHeads.Media.AVProVideo.MediaPlayer mediaPlayer;
    /// <summary>
    /// Kept in a field so the finalizer can remove exactly the delegate that was added.
    /// </summary>
    private UnityAction<MediaPlayer, MediaPlayerEvent.EventType, ErrorCode> mediaCallback;
    public AVProPlayer()
    {
        if (mediaPlayer == null)
        {
            mediaPlayer = UnityEngine.Object.FindObjectOfType<RenderHeads.Media.AVProVideo.MediaPlayer>();
        }
        mediaCallback = CreateWeakCallback(this);
        mediaPlayer.Events.AddListener(mediaCallback);
    }
    ~AVProPlayer()
    {
        mediaPlayer.Events.RemoveListener(mediaCallback);
        mediaPlayer = null;
    }

    public Action OnPrepare { get; set; }
    public Action OnEnd { get; set; }
    public Action<MediaPlayerCtrl.MEDIAPLAYER_ERROR, MediaPlayerCtrl.MEDIAPLAYER_ERROR> OnVideoError { get; set; }
    /// <summary>
    /// Returns the millisecond position reported by AVPro, or 0 while Control is null.
    /// </summary>
    public float GetCurrentTime()
    {
        if (mediaPlayer.Control == null)
            return 0;
        return mediaPlayer.Control.GetCurrentTimeMs();
    }
    public float GetHeight()
    {
        if (mediaPlayer.Info == null)
            return 0;
        return mediaPlayer.Info.GetVideoHeight();
    }

    public string GetStatisticsPeriodDownloadInfos()
    {
        return null;
    }

    public float GetTotalTime()
    {
        if (mediaPlayer.Info == null)
            return 0;
        return mediaPlayer.Info.GetDurationMs();
    }

    public string GetTrafficDataStat()
    {
        return null;
    }

    public float GetWidth()
    {
        if (mediaPlayer.Info == null)
            return 0;
        return mediaPlayer.Info.GetVideoWidth();
    }

    public void Load(string uri)
    {
        mediaPlayer.OpenVideoFromFile(MediaPlayer.FileLocation.AbsolutePathOrURL, uri, true);
    }

    public void Pause()
    {
        mediaPlayer.Pause();
    }

    public void Play()
    {
        mediaPlayer.Play();
    }

    public void Seek(float seekTime)
    {
        if (mediaPlayer.Control == null)
            return;
        mediaPlayer.Control.Seek(seekTime);
    }

    public void Stop()
    {
        mediaPlayer.Stop();
    }
    public void SetPlayerMaterialShader()
    {
        var videoPlayer = SingletonMono<JalreLiaPlayer>.Instance;
        videoPlayer.centerMaterial.shader = videoPlayer.centerPlayerShader;
        videoPlayer.leftMaterial.shader = videoPlayer.leftPlayerShader;
        videoPlayer.rightMaterial.shader = videoPlayer.rightPlayerShader;
    }
    public bool NeedToSetTextureOffSet()
    {
        return true;
    }
    /// <summary>
    /// Static, so the returned lambda captures only the weak reference and never this instance. A
    /// strong capture would let the listener keep the wrapper alive, and the finalizer would not
    /// run.
    /// </summary>
    private static UnityAction<MediaPlayer, MediaPlayerEvent.EventType, ErrorCode> CreateWeakCallback(AVProPlayer target)
    {
        var weak = new WeakReference<AVProPlayer>(target);
        return (p, et, e) =>
        {
            AVProPlayer t;
            if (weak.TryGetTarget(out t))
                t.OnMediaCallback(p, et, e);
        };
    }
    /// <summary>
    /// Only metadata-ready and finished-playing events are acted on. Every other event type and the
    /// error code are ignored, so this class never raises OnVideoError itself.
    /// </summary>
    private void OnMediaCallback(MediaPlayer player, MediaPlayerEvent.EventType et, ErrorCode errorCode)
    {
        switch (et)
        {
            //Load完成,开始获取视频信息
            case MediaPlayerEvent.EventType.MetaDataReady:
                OnPrepare?.Invoke();
                break;
            case MediaPlayerEvent.EventType.FinishedPlaying:
                OnEnd?.Invoke();
                break;
        }
    }
}
