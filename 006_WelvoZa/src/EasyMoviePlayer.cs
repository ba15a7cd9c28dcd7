/*
 * Adapts the scene's MediaPlayerCtrl to IMediaPlayer. The constructor finds that component and
 * subscribes weak-reference callbacks for first frame ready, end and error, forwarded as
 * OnPrepare, OnEnd and OnVideoError; the finalizer unsubscribes the same delegates. Traffic and
 * download statistics are passed through from the component.
 */
using System;
using UnityEngine;

public class EasyMoviePlayer : IMediaPlayer
{
    private MediaPlayerCtrl mediaPlayerCtrl;
    /// <summary>
    /// The three delegates are kept in fields so the finalizer can remove exactly the ones that
    /// were added.
    /// </summary>
    private MediaPlayerCtrl.VideoFirstFrameReady prepareCallback;
    private MediaPlayerCtrl.VideoEnd endCallback;
    private MediaPlayerCtrl.VideoError errorCallback;

    public Action OnPrepare { get; set; }
    public Action OnEnd { get; set; }
    public Action<MediaPlayerCtrl.MEDIAPLAYER_ERROR, MediaPlayerCtrl.MEDIAPLAYER_ERROR> OnVideoError { get; set; }

    public EasyMoviePlayer()
    {
        if (mediaPlayerCtrl == null)
        {
            mediaPlayerCtrl = UnityEngine.Object.FindObjectOfType<MediaPlayerCtrl>();
        }
        // The scene's player holds this wrapper only weakly, so a dropped wrapper is finalized.
        var weak = new WeakReference<EasyMoviePlayer>(this);
        prepareCallback = () => { if (weak.TryGetTarget(out var p)) p.OnPrepareCallback(); };
        endCallback = () => { if (weak.TryGetTarget(out var p)) p.OnEndCallback(); };
        errorCallback = (e, x) => { if (weak.TryGetTarget(out var p)) p.OnVideoErrorCallback(e, x); };
        mediaPlayerCtrl.OnVideoFirstFrameReady += prepareCallback;
        mediaPlayerCtrl.OnEnd += endCallback;
        mediaPlayerCtrl.OnVideoError += errorCallback;
    }

    ~EasyMoviePlayer()
    {
        mediaPlayerCtrl.OnVideoFirstFrameReady -= prepareCallback;
        mediaPlayerCtrl.OnEnd -= endCallback;
        mediaPlayerCtrl.OnVideoError -= errorCallback;
        mediaPlayerCtrl = null;
    }

    public float GetCurrentTime()
    {
        return mediaPlayerCtrl.GetSeekPosition();
    }

    public float GetHeight()
    {
        return mediaPlayerCtrl.GetVideoHeight();
    }
    
    public float GetTotalTime()
    {
        return mediaPlayerCtrl.GetDuration();
    }

    public float GetWidth()
    {
        return mediaPlayerCtrl.GetVideoWidth();
    }

    public void Load(string uri)
    {
        string url = uri.StartsWith("http") ? uri: (uri.StartsWith("file://")? uri : "file://" + uri);
        mediaPlayerCtrl.Load(url);
    }

    public void Pause()
    {
        mediaPlayerCtrl.Pause();
    }

    public void Play()
    {
        mediaPlayerCtrl.Play();
    }

    /// <summary>
    /// The time is truncated to an int before seeking, so 1500.7 seeks to 1500.
    /// </summary>
    public void Seek(float time)
    {
        mediaPlayerCtrl.SeekTo((int)time);
    }

    public void Stop()
    {
        mediaPlayerCtrl.Stop();
    }

    /// <summary>
    /// Copies the center, left and right shaders from the scene's JalreLiaPlayer onto its matching
    /// materials.
    /// </summary>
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
    private void OnPrepareCallback()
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
    /// <summary>
    /// Both error codes are passed through unchanged, and nothing happens when no handler is set.
    /// </summary>
    private void OnVideoErrorCallback(MediaPlayerCtrl.MEDIAPLAYER_ERROR errorCode, MediaPlayerCtrl.MEDIAPLAYER_ERROR errorCodeExtra)
    {
        OnVideoError?.Invoke(errorCode, errorCodeExtra);
    }

    public string GetTrafficDataStat()
    {
        return mediaPlayerCtrl.GetTrafficDataStat();
    }
    public string GetStatisticsPeriodDownloadInfos()
    {
        return mediaPlayerCtrl.GetStatisticsPeriodDownloadInfos();
    }
}
