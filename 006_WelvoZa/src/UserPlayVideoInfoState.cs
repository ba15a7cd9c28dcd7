/// <summary>
/// 用户视频窗口状态机的状态
/// </summary>
public enum UserPlayVideoInfoState
{
    /// <summary>
    /// Idel is value 0, so an unset field of this type starts there.
    /// </summary>
    Idel,
    DownloadVideo,
    LocalVideo,
    OtherDeviceVideo,
    HistoryVideo
}
