/*
 * Wraps the scene's BitVideoPlayer behind IMediaPlayer. The constructor finds that player and
 * subscribes three weak-reference callbacks: ready calls Play again, first-frame-ready becomes
 * OnPrepare, and video end releases the native player before raising OnEnd. Load picks the source
 * kind from the URI and then calls Play itself, while this wrapper's Play only resumes.
 */
using System;
using UnityEngine;
using VRVIU.BitVRPlayer.BitData;
using VRVIU.BitVRPlayer.BitVideo;

public class BitPlayer : IMediaPlayer
{
    private BitVideoPlayer bitPlayer;
    private Action readyCallback;
    private Action prepareCallback;
    private Action endCallback;

    public Action OnPrepare { get; set; }
    public Action OnEnd { get; set; }
    public Action<MediaPlayerCtrl.MEDIAPLAYER_ERROR, MediaPlayerCtrl.MEDIAPLAYER_ERROR> OnVideoError { get; set; }

    public BitPlayer()
    {
        if (bitPlayer == null)
        {
            bitPlayer = UnityEngine.Object.FindObjectOfType<BitVideoPlayer>();
        }
        // Ready starts playback. OnPrepare is raised only when the first frame is ready.
        // The scene's player holds this wrapper only weakly, so a dropped wrapper is finalized.
        var weak = new WeakReference<BitPlayer>(this);
        readyCallback = () => { if (weak.TryGetTarget(out var p)) p.OnVideoReady(); };
        prepareCallback = () => { if (weak.TryGetTarget(out var p)) p.OnPrepareCallback(); };
        endCallback = () => { if (weak.TryGetTarget(out var p)) p.OnEndCallback(); };
        bitPlayer.OnVideoReady += readyCallback;
        bitPlayer.OnVideoFirstFrameReady += prepareCallback;
        bitPlayer.OnVideoEnd += endCallback;

    }
    ~BitPlayer()
    {
        bitPlayer.OnVideoReady -= readyCallback;
        bitPlayer.OnVideoFirstFrameReady -= prepareCallback;
        bitPlayer.OnVideoEnd -= endCallback;
        bitPlayer = null;
    }

    public float GetCurrentTime()
    {
        return bitPlayer.GetPlayPosition();
    }

    public float GetHeight()
    {
        return bitPlayer.GetVideoHeight();
    }

    public float GetTotalTime()
    {
        return bitPlayer.GetDuration();
    }

    public float GetWidth()
    {
        return bitPlayer.GetVideoWidth();
    }

    /// <summary>
    /// Loop mode is set first on every load. Any URI containing ".vr1" anywhere, for example
    /// "/data/clip.vr1", is opened as a local file, and everything else is passed to SetVid as a
    /// video id.
    /// </summary>
    public void Load(string uri)
    {
        bitPlayer.SetLoopPlay(1);
        Debug.Log("dev ---Load" + uri);
        if (uri.Contains(".vr1"))
        {
            bitPlayer.SetLocalVideoInfo(uri, SetAccount());

        }
        else
        {
            Debug.Log("dev ---SetVid " + uri);
            bitPlayer.SetVid(uri, 7, SetAccount());
        }
        bitPlayer.Play();
    }

    public void Pause()
    {
        bitPlayer.Pause();
    }

    public void Play()
    {
        bitPlayer.Resume();
    }

    /// <summary>
    /// The cast truncates toward zero, so 2.9 seeks to 2.
    /// </summary>
    public void Seek(float time)
    {
        bitPlayer.SeekTo((int)time);
    }

    public void Stop()
    {
        bitPlayer.Stop();
    }
    public void SetPlayerMaterialShader()
    {
    }
    public bool NeedToSetTextureOffSet()
    {
        return false;
    }
    /// <summary>
    /// Builds a fresh Account on each call with fixed identifier and key fields. Load passes it
    /// along with whichever source it opens.
    /// </summary>
    public Account SetAccount()
    {
        Account account = new Account();
        account.appId = "YOUR_APP_ID";
        account.bizId = "YOUR_BIZ_ID";
        account.accessKey = "YOUR_ACCESS_KEY";
        account.accessKeyId = "YOUR_ACCESS_KEY_ID";
        account.code = 70000;
        return account;
    }
    private void OnPrepareCallback()
    {
        if (OnPrepare != null)
        {
            Debug.Log("dev ---OnPrepare");
            OnPrepare.Invoke();
        }
    }
    /// <summary>
    /// Releases the native player before notifying listeners, so by the time OnEnd handlers run the
    /// player has already been released.
    /// </summary>
    private void OnEndCallback()
    {
        bitPlayer.Release();
        if (OnEnd != null)
        {
            OnEnd.Invoke();
        }
    }
    private void OnVideoReady()
    {
        bitPlayer.Play();
    }

    public string GetTrafficDataStat()
    {
        return null;
    }
    public string GetStatisticsPeriodDownloadInfos()
    {
        return null;
    }
}
