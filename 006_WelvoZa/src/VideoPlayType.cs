/// <summary>
/// 播放结束后的方式；值为设置菜单中选项的位置
/// </summary>
public enum VideoPlayType
{
    AutoContinue,
    SingleCycle,
    PauseOnStop,
    Sequence,
}
