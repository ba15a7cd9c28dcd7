/// <summary>
/// 用户视频窗口的记录分组：我的视频、播放历史（按钮下标与取值一致）
/// </summary>
public enum RecordType
{
    UserVideo,
    History
}
