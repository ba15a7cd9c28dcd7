/// <summary>
/// 进入播放前所在的平台
/// </summary>
public enum LastPlatform
{
    android,
    ios,
}
