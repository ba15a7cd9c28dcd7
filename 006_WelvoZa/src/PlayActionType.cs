/// <summary>
/// 播放动作的来源
/// </summary>
public enum PlayActionType
{
    PAT_Online,
}
