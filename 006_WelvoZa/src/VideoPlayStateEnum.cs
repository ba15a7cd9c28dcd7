/// <summary>
/// 视频播放状态; unknown/playing/pause 与播放器状态值(MediaPlayerPlayState)相同
/// </summary>
public enum VideoPlayStateEnum
{
    unknown = 0,
    playing = 1,
    pause = 2,
    prepare,
    loading,
    end,
}
