/// <summary>
/// 播放器加载状态 (位标志，与播放器上报的 int 值相同)
/// </summary>
public enum LoadState
{
    Unknown = 0,
    Playable = 1,
    PlaythroughOK = 2,
    Stalled = 4,
}
