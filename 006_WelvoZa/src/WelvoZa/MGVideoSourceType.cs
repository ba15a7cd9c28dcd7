/*
 * Source kind that AddPlayHistoryRequest uses to pick its sourceType string.
 */
namespace WelvoZa
{
    /// <summary>
    /// 上报播放历史时的节目来源：点播、直播、赛事直播
    /// </summary>
    public enum MGVideoSourceType
    {
        Ondemand,
        Live_Briadcast,
        Live_Match
    }
}
