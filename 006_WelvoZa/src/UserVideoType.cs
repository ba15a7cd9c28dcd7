/// <summary>
/// 我的视频的分类：我的下载、本地视频、外接设备（按钮下标与取值一致）
/// </summary>
public enum UserVideoType
{
    DownLoadVideo,
    LocalVideo,
    OtherDeviceVideo
}
