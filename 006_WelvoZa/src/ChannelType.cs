/// <summary>
/// 频道类型: 电影 / 电视剧
/// </summary>
public enum ChannelType
{
    Movie,
    TV,
}
