/// <summary>
/// 节目类型, 由内容详情的 programTypeV2 得出(MOVIE、TV_PLAY、VARIETY_SHOW、LIVE); 其他类型为 None
/// </summary>
public enum VideoProgramType
{
    None,
    Movie,
    TV,
    Variety_show,
    Live,
}
