/*
 * Adapts the scene's SvrVideoPlayer to IMediaPlayer. The constructor finds that component, asks it
 * to create its native player, and subscribes weak-reference callbacks that turn ready into
 * OnPrepare and end into OnEnd. The finalizer releases the native player and then unsubscribes.
 */
using System;
using UnityEngine;

public class Svr8kPlayer : IMediaPlayer
{
    private SvrVideoPlayer svrVideoPlayer;
    private Action readyCallback;
    private Action endCallback;

    public Action OnPrepare { get; set; }
    public Action OnEnd { get; set; }
    public Action<MediaPlayerCtrl.MEDIAPLAYER_ERROR, MediaPlayerCtrl.MEDIAPLAYER_ERROR> OnVideoError { get; set; }
    
    public Svr8kPlayer()
    {
        if (svrVideoPlayer == null)
        {
            svrVideoPlayer = UnityEngine.Object.FindObjectOfType<SvrVideoPlayer>();
            // CreatVideoPlayer runs before any callback is subscribed and before Load can be
            // called on this wrapper.
            svrVideoPlayer.CreatVideoPlayer();
        }
        // The scene's player holds this wrapper only weakly, so a dropped wrapper is finalized.
        var weak = new WeakReference<Svr8kPlayer>(this);
        readyCallback = () => { if (weak.TryGetTarget(out var p)) p.OnReadyCallback(); };
        endCallback = () => { if (weak.TryGetTarget(out var p)) p.OnEndCallback(); };
        svrVideoPlayer.OnReady += readyCallback;
        svrVideoPlayer.OnEnd += endCallback;
    }

    ~Svr8kPlayer()
    {
        svrVideoPlayer.Release();
        svrVideoPlayer.OnReady -= readyCallback;
        svrVideoPlayer.OnEnd -= endCallback;
        svrVideoPlayer = null;
    }

    public float GetCurrentTime()
    {
        return svrVideoPlayer.GetCurrentPosition();
    }

    public float GetWidth()
    {
        return svrVideoPlayer.GetVideoWidth();
    }

    public float GetHeight()
    {
        return svrVideoPlayer.GetVideoHeight();
    }

    public string GetStatisticsPeriodDownloadInfos()
    {
        return null;
    }

    public float GetTotalTime()
    {
        return svrVideoPlayer.GetVideoDuration();
    }

    public string GetTrafficDataStat()
    {
        return null;
    }

    /// <summary>
    /// The URI is handed straight to PreparedPlayVideo, with no prefixing or checks.
    /// </summary>
    public void Load(string uri)
    {
        svrVideoPlayer.PreparedPlayVideo(uri);
    }

    public void Pause()
    {
        svrVideoPlayer.Pause();
    }

    public void Play()
    {
        svrVideoPlayer.Play();
    }

    /// <summary>
    /// The float time is truncated to a long, so 2500.9 becomes 2500.
    /// </summary>
    public void Seek(float time)
    {
        svrVideoPlayer.SeekToTime((long)time);
    }

    public void Stop()
    {
        svrVideoPlayer.Stop();
    }
    /// <summary>
    /// All three materials get the single svrPlayerShader rather than separate center, left and
    /// right shaders.
    /// </summary>
    public void SetPlayerMaterialShader()
    {
        var videoPlayer = SingletonMono<JalreLiaPlayer>.Instance;
        videoPlayer.centerMaterial.shader = videoPlayer.svrPlayerShader;
        videoPlayer.leftMaterial.shader = videoPlayer.svrPlayerShader;
        videoPlayer.rightMaterial.shader = videoPlayer.svrPlayerShader;
    }
    public bool NeedToSetTextureOffSet()
    {
        return false;
    }
    /// <summary>
    /// The ready event is what this wrapper reports as OnPrepare; nothing is sent when no handler
    /// is set.
    /// </summary>
    private void OnReadyCallback()
    {
        if(OnPrepare != null)
        {
            OnPrepare.Invoke();
        }
    }
    private void OnEndCallback()
    {
        if(OnEnd != null)
        {
            OnEnd.Invoke();
        }
    }
}
