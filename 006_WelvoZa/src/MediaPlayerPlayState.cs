/// <summary>
/// 播放器状态值(MediaPlayerManager.GetPlayState 返回值)。
/// 播放器在尚无状态、被停止和播放完毕时都报告 0, 所以 Unknown/Completed 与 Stopped 同值。
/// </summary>
public enum MediaPlayerPlayState
{
    Stopped = 0,
    Unknown = Stopped,
    Completed = Stopped,
    Playing = 1,
    Paused = 2,
}
