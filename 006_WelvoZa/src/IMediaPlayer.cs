/*
 * Callers set OnPrepare, OnEnd and OnVideoError, then Load a uri and drive Play, Pause, Seek and
 * Stop, while the getters report time and video size.
 */
using System;

/// <summary>
/// 播放器SDK的统一接口, 由 JalreLiaPlayer 持有当前的一个; 时间单位为毫秒
/// </summary>
public interface IMediaPlayer
{
    Action OnPrepare { get; set; }

    Action OnEnd { get; set; }

    Action<MediaPlayerCtrl.MEDIAPLAYER_ERROR, MediaPlayerCtrl.MEDIAPLAYER_ERROR> OnVideoError { get; set; }

    void Load(string uri);

    void Play();

    void Pause();

    void Stop();

    void Seek(float time);

    float GetCurrentTime();

    float GetTotalTime();

    float GetWidth();

    float GetHeight();

    string GetTrafficDataStat();

    string GetStatisticsPeriodDownloadInfos();

    void SetPlayerMaterialShader();

    bool NeedToSetTextureOffSet();
}
