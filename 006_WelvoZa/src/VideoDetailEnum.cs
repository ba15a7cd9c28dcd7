/// <summary>
/// 影院详情页菜单: 详情、选集
/// </summary>
public enum VideoDetailEnum
{
    detail,
    selectEpisode,
}
