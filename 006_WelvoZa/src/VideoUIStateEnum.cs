/// <summary>
/// 播放界面状态
/// </summary>
public enum VideoUIStateEnum
{
    show,
    hide,
    @lock,
    vip,
    playEnd,
}
