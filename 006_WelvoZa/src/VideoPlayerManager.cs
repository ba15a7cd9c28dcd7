/*
 * Singleton that passes Pause and Play through to MediaPlayerManager. It also exposes
 * OnPlayVideoTimeChangeAction, a callback taking two floats, for time changes made by clicking the
 * timeline.
 */
using IxvoRa.Class;
using System;
using UnityEngine;

public class VideoPlayerManager : Singleton<VideoPlayerManager>
{
    //点击切换时间轴
    public Action<float, float> OnPlayVideoTimeChangeAction;

    private string url = "http://vfx.mtime.cn/Video/2019/03/13/mp4/190313094901111138.mp4";
    public void Load(string url, float time)
    {

    }
    public void Pause()
    {
        MediaPlayerManager.Instance.Pause();
    }
    public void Play()
    {
        MediaPlayerManager.Instance.Play();
    }

    public void Resume()
    {
    }
    public void RePlay()
    {
    }
}
