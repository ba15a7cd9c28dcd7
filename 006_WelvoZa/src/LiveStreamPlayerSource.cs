/*
 * Plays a live stream and maps the seek bar onto the current video's programme window. Every
 * seek-bar query first checks that window and returns empty text or zero when there is none. Seek
 * either goes back to live or records a shift target and the game time it began, and
 * CurrentPlayingTime reads both to estimate the moment now playing. In theatre mode, requests and
 * seeks go through Reference; otherwise they go through the player or the window manager.
 */
using System;
using UnityEngine;

/// <summary>
/// 直播播放源: 没有固定时间轴。当前视频带节目时段(startTime/endTime, Unix 毫秒)时，进度条覆盖该时段，
/// 拖动即时移回看(播放器按目标时刻的 hhmmss 加载)；CurrenSeekTime 为目标时刻距当天零点的毫秒数，0 表示直播当前
/// </summary>
public abstract class LiveStreamPlayerSource : PlayerSourceBase
{
    /// <summary>
    /// 时移的目标时刻(Unix 毫秒)与开始时移时的游戏时间，用来推算当前播放到的时刻
    /// </summary>
    private long seekTargetTime;
    private float seekStartedAt;

    public override void RequestCurrentSource()
    {
        // Every new request starts at the live edge, so shift state left from the previous video
        // is dropped.
        CurrenSeekTime = 0;
        if (InTheatre)
        {
            RequestOnlineInTheatre(false);
        }
        else
        {
            PlayUrl(VideoSourceAdapter.currentVideo.url);
        }
    }

    public override void SetUI()
    {
        SetTheatreUI(false, false, TheatreSkyboxEnum.TV);
    }

    public override void GetNextSource()
    {
    }

    /// <summary>
    /// 直播不记录播放历史
    /// </summary>
    public override void UploadHistory()
    {
    }

    /// <summary>
    /// Theatre mode calls Reference.AnalizeVideo; outside it the window manager retries the play
    /// URL, and nothing happens when no manager exists.
    /// </summary>
    public override void WifiReconnect()
    {
        if (InTheatre)
        {
            Reference.AnalizeVideo();
        }
        else if (VideoWindowManager.Instance != null)
        {
            VideoWindowManager.Instance.ReTryGetVideoPlayUrl();
        }
    }

    public override void OnVideoEnd()
    {
    }

    public override void SeekPretreat()
    {
    }

    #region 节目时段与时移
    private static long Now
    {
        get { return (long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds; }
    }

    private static bool HasProgramWindow(out long start, out long end)
    {
        VideoSource video = VideoSourceAdapter.currentVideo;
        start = video != null ? video.startTime : 0;
        end = video != null ? video.endTime : 0;
        // A window needs a positive start and an end after it; a missing video or zero times turn
        // the seek bar off.
        return start > 0 && end > start;
    }

    /// <summary>
    /// 当前播放到的时刻(Unix 毫秒)
    /// </summary>
    private long CurrentPlayingTime()
    {
        if (CurrenSeekTime == 0)
        {
            return Now;
        }
        // Example: a shift to 20:30:00 made 90 seconds of game time ago gives 20:31:30, capped at
        // now so it never runs ahead of live.
        return Math.Min(Now, seekTargetTime + (long)((Time.time - seekStartedAt) * 1000));
    }

    private static string FormatClock(long unixMilliseconds)
    {
        return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(unixMilliseconds).ToLocalTime().ToString("HH:mm:ss");
    }

    private static long TimeAt(long start, long end, float value)
    {
        // Only the elapsed part of the window is reachable: start 20:00, end 22:00, now 21:00 and
        // value 0.5 give 20:30; once past 22:00 the whole window counts.
        long last = Math.Min(Now, end);
        return start + (long)((last - start) * Mathf.Clamp01(value));
    }

    public override string GetSeekBarTotalTime()
    {
        long start, end;
        return HasProgramWindow(out start, out end) ? FormatClock(end) : string.Empty;
    }

    public override string GetSeekBarCurrentTime()
    {
        long start, end;
        return HasProgramWindow(out start, out end) ? FormatClock(CurrentPlayingTime()) : string.Empty;
    }

    public override float GetSeekBarSliderValue()
    {
        long start, end;
        if (!HasProgramWindow(out start, out end))
        {
            return 0;
        }
        // This divides by the whole window: at 21:00, playing live in a 20:00 to 22:00 window, the
        // slider sits at 0.5.
        return Mathf.Clamp01((float)(CurrentPlayingTime() - start) / (end - start));
    }

    /// <summary>
    /// 定位到节目时段内的 seekPosition(0-1)；到达或超过当前时刻即回到直播
    /// </summary>
    public override void Seek(float seekPosition)
    {
        long start, end;
        if (!HasProgramWindow(out start, out end))
        {
            return;
        }

        long target = TimeAt(start, end, seekPosition);
        // Targets within a second of now count as live, so dragging to the slider's end while the
        // programme runs goes back to the live stream.
        if (target >= Now - 1000)
        {
            CurrenSeekTime = 0;
        }
        else
        {
            seekTargetTime = target;
            seekStartedAt = Time.time;
            DateTime local = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(target).ToLocalTime();
            // Example: a target at 20:30:15 local time gives 73815000.
            CurrenSeekTime = (long)local.TimeOfDay.TotalMilliseconds;
        }

        if (InTheatre)
        {
            Reference.SeekLive(CurrenSeekTime);
        }
        else
        {
            Player.LoadLive(CurrenSeekTime);
        }
    }

    public override void SetSeekBarValue()
    {
        if (InTheatre)
        {
            Reference.videoControllerBar.SetSliderValue(GetSeekBarSliderValue());
        }
    }

    public override string GetSeekBarSliderTimeStamp(float value)
    {
        long start, end;
        // Uses the same mapping as Seek, so the label for a position shows the moment a seek to it
        // would load.
        return HasProgramWindow(out start, out end) ? FormatClock(TimeAt(start, end, value)) : string.Empty;
    }
    #endregion
}
