/// <summary>
/// 已下载的视频: 播放本地文件，历史记在下载记录中
/// </summary>
public class DownloadPlayerSource : OnDemandPlayerSource
{
    public override PlaySourceEnum GetSourceEnum()
    {
        return PlaySourceEnum.Download;
    }

    /// <summary>
    /// Clears series play data, applies the theatre play mode, and then plays the current video's
    /// stored url with no content request.
    /// </summary>
    protected override void RequestInTheatre()
    {
        TheatreBusiness.ClearSeriesPlayData();
        ApplyModeInTheatre();
        PlayUrl(VideoSourceAdapter.GetCurrentVideo().url);
    }

    /// <summary>
    /// No next source is fetched for a downloaded video.
    /// </summary>
    public override void GetNextSource()
    {
    }

    public override void UploadHistory()
    {
        if (!InTheatre)
        {
            base.UploadHistory();
            return;
        }

        // History is only written for a logged-in user; otherwise nothing is recorded.
        if (LoginBusiness.IsLogin)
        {
            VideoSource video = VideoSourceAdapter.currentVideo;
            // Player times are in milliseconds; multiplying by 0.001 and truncating gives whole
            // seconds, so 90500 ms becomes "90".
            string currentTime = ((int)(Player.GetCurrentTime() * 0.001f)).ToString();
            string totalTime = ((int)(Player.GetTotalTime() * 0.001f)).ToString();
            HistoryBusiness.UpdateDownHistory(video.contId, video.name, video.assetId, currentTime,
                TheatreBusiness.CurrentPlayMode.ToString(), TheatreBusiness.CurrentPlayType.ToString(), totalTime);
        }
    }

    public override void WifiReconnect()
    {
    }
}
