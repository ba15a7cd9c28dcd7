/*
 * Gives on-demand sources their shared behaviour, with each action split by InTheatre. The theatre
 * path uses Reference, TheatreBusiness and HistoryBusiness. The phone path uses the current
 * video's URL, VideoWindowManager and HistoryManager. Player times are in milliseconds and are
 * scaled by 0.001 wherever seconds are needed, for the history upload and the total-time label.
 * Seeking and slider timestamps take a 0–1 fraction of the total time.
 */
using IxvoRa.Class;

/// <summary>
/// 点播播放源: 有完整时间轴，可定位；播完可接下一集；退出时上传播放历史
/// </summary>
public abstract class OnDemandPlayerSource : PlayerSourceBase
{
    /// <summary>
    /// 是否为剧集(影院详情页可选集)
    /// </summary>
    protected virtual bool IsSeries
    {
        // Subclasses override this, and SetUI passes the value on to SetTheatreUI.
        get { return false; }
    }

    public override void RequestCurrentSource()
    {
        if (InTheatre)
        {
            RequestInTheatre();
        }
        else
        {
            PlayUrl(VideoSourceAdapter.currentVideo.url);
        }
    }

    /// <summary>
    /// 影院中请求并播放当前视频，默认取在线详情与播放地址
    /// </summary>
    protected virtual void RequestInTheatre()
    {
        RequestOnlineInTheatre(true);
    }

    public override void SetUI()
    {
        SetTheatreUI(true, IsSeries, TheatreSkyboxEnum.Theatre);
    }

    /// <summary>
    /// 下一集: 影院由 TheatreBusiness 按剧集列表设置，手机由播放窗口取下一集(没有则停止)
    /// </summary>
    public override void GetNextSource()
    {
        if (InTheatre)
        {
            TheatreBusiness.SetOnlineNextVideoData();
        }
        else if (VideoWindowManager.Instance != null)
        {
            VideoWindowManager.Instance.GetNextVideoSource();
        }
    }

    /// <summary>
    /// 上传播放位置(秒)
    /// </summary>
    public override void UploadHistory()
    {
        VideoSource video = VideoSourceAdapter.currentVideo;
        if (video == null)
        {
            return;
        }

        // Times are cut down to whole seconds; for example, 125900 ms becomes "125".
        string currentTime = ((int)(Player.GetCurrentTime() * 0.001f)).ToString();
        string totalTime = ((int)(Player.GetTotalTime() * 0.001f)).ToString();
        if (InTheatre)
        {
            // In the theatre, history and play mode are uploaded only when logged in, while the
            // phone path calls HistoryManager without a login check.
            if (LoginBusiness.IsLogin)
            {
                HistoryBusiness.UpdateHistory(video.contId, video.name, video.assetId, currentTime, totalTime);
                HistoryBusiness.UpdatePlayMode(video.contId, video.name, video.assetId, TheatreBusiness.CurrentPlayMode.ToString(), TheatreBusiness.CurrentPlayType.ToString());
            }
        }
        else
        {
            SingletonSuperMono<HistoryManager>.Instance.UpdateHistory(video.contId, video.name, video.assetId, video.assetId, currentTime, totalTime, video.mgdbId, video.episode);
        }
    }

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

    public override string GetSeekBarTotalTime()
    {
        return Singleton<GlobalUtility>.Instance.TransTimeSecondIntToString((long)(Player.GetTotalTime() * 0.001f));
    }

    public override string GetSeekBarCurrentTime()
    {
        // While the total time is still 0, the label shows zero instead of formatting the current
        // position.
        if (Player.GetTotalTime() == 0)
        {
            return "00:00:00";
        }
        return FormatTime(Player.GetCurrentTime());
    }

    /// <summary>
    /// 按进度(0-1)定位
    /// </summary>
    public override void Seek(float seekPosition)
    {
        // For example, 0.25 of a 3,600,000 ms video seeks to 900,000 ms.
        SeekTo(Player.GetTotalTime() * seekPosition);
    }

    public override void SetSeekBarValue()
    {
        if (InTheatre)
        {
            // Only the theatre path pushes the slider value here.
            Reference.videoControllerBar.SetSliderValue(GetSeekBarSliderValue());
        }
    }

    public override string GetSeekBarSliderTimeStamp(float value)
    {
        return FormatTime(Player.GetTotalTime() * value);
    }

    /// <summary>
    /// 影院中记下播完的节目；手机播放的结束由播放窗口处理
    /// </summary>
    public override void OnVideoEnd()
    {
        if (InTheatre)
        {
            Reference.OnSetEnd(VideoSourceAdapter.currentVideo.contId);
        }
    }
}
