/*
 * A do-nothing IMediaPlayer. Getters return 0 or null, the playback and control methods have empty
 * bodies, and NeedToSetTextureOffSet returns true. No code in this class ever raises its
 * OnPrepare, OnEnd or OnVideoError callbacks. It lets code that depends on the interface run
 * without a real player.
 */
using System;
using UnityEngine;

public class TestMediaPlayer : IMediaPlayer
{
    public Action OnPrepare { get; set; }
    public Action OnEnd { get; set; }
    public Action<MediaPlayerCtrl.MEDIAPLAYER_ERROR, MediaPlayerCtrl.MEDIAPLAYER_ERROR> OnVideoError { get; set; }

    public float GetCurrentTime()
    {
        return 0;
    }

    public float GetHeight()
    {
        return 0;
    }

    public string GetStatisticsPeriodDownloadInfos()
    {
        return null;
    }

    public float GetTotalTime()
    {
        return 0;
    }

    public string GetTrafficDataStat()
    {
        return null;
    }

    public float GetWidth()
    {
        return 0;
    }

    public void Load(string uri)
    {
        
    }

    public void Pause()
    {
        
    }

    public void Play()
    {
        
    }

    public void Seek(float time)
    {
        
    }

    public void Stop()
    {
        
    }

    public void SetPlayerMaterialShader()
    {
        
    }

    /// <summary>
    /// This is the only member that returns a non-default value, so callers always take the
    /// texture-offset path.
    /// </summary>
    public bool NeedToSetTextureOffSet()
    {
        return true;
    }
}
