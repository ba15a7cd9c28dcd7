// Stand-in for the vendor 8K player SvrVideoPlayer: holds the url, play state and seek time it is given; it
// decodes nothing and reaches no device. A prepared video (see VideoClock) is ready on the next frame, plays
// as frames run and raises OnReady and OnEnd.
using System;
using UnityEngine;

public class SvrVideoPlayer : MonoBehaviour
{
    public event Action OnReady;
    public event Action OnEnd;

    public bool IsCreated { get; private set; }
    public string Url { get; private set; }
    public bool IsPlaying => clock.Playing;
    private readonly VideoClock clock = new VideoClock();

    private void Update()
    {
        var (ready, _, ended) = clock.Tick();
        if (ready) OnReady?.Invoke();
        if (ended) OnEnd?.Invoke();
    }

    public void CreatVideoPlayer() => IsCreated = true;
    public void Release() { IsCreated = false; clock.Close(); }
    public void PreparedPlayVideo(string url) { Url = url; clock.Open(); }
    public void Play() { if (clock.Opened) clock.Playing = true; }
    public void Pause() => clock.Playing = false;
    public void Stop() { clock.Playing = false; clock.Seek(0); }
    public void SeekToTime(long ms) => clock.Seek(ms);
    public long GetCurrentPosition() => clock.PositionMs;
    public long GetVideoDuration() => clock.Ready ? VideoClock.DurationMs : 0;
    public int GetVideoWidth() => 0;
    public int GetVideoHeight() => 0;
}
