// Stand-in for the vendor 8K player SvrVideoPlayer: holds the url, play state and seek time it is given and
// returns defaults for the rest; it decodes nothing, reaches no device and raises no event by itself.
using System;
using UnityEngine;

public class SvrVideoPlayer : MonoBehaviour
{
    public event Action OnReady;
    public event Action OnEnd;

    public bool IsCreated { get; private set; }
    public string Url { get; private set; }
    public bool IsPlaying { get; private set; }
    private long position;

    public void CreatVideoPlayer() => IsCreated = true;
    public void Release() { IsCreated = false; IsPlaying = false; position = 0; }
    public void PreparedPlayVideo(string url) { Url = url; position = 0; }
    public void Play() => IsPlaying = true;
    public void Pause() => IsPlaying = false;
    public void Stop() { IsPlaying = false; position = 0; }
    public void SeekToTime(long ms) => position = Math.Max(0, ms);
    public long GetCurrentPosition() => position;
    public long GetVideoDuration() => 0;
    public int GetVideoWidth() => 0;
    public int GetVideoHeight() => 0;
}
