/// <summary>
/// 本地视频文件: 直接播放文件地址，不取在线详情，没有下一集
/// </summary>
public class LocalPlayerSource : OnDemandPlayerSource
{
    public override PlaySourceEnum GetSourceEnum()
    {
        return PlaySourceEnum.Local;
    }

    /// <summary>
    /// Clears the series play data, applies the mode and plays the current video's URL directly,
    /// with no online detail request.
    /// </summary>
    protected override void RequestInTheatre()
    {
        TheatreBusiness.ClearSeriesPlayData();
        ApplyModeInTheatre();
        PlayUrl(VideoSourceAdapter.GetCurrentVideo().url);
    }

    public override void GetNextSource()
    {
    }

    /// <summary>
    /// 本地文件不上传播放历史
    /// </summary>
    public override void UploadHistory()
    {
    }

    /// <summary>
    /// Empty, so nothing is redone when Wi-Fi reconnects.
    /// </summary>
    public override void WifiReconnect()
    {
    }
}
