using System;

/// <summary>
/// 底部tab页面跳转详情页统计类
/// </summary>
[System.Serializable]
public class PlayStartStatisticData : AbstractQualityStatisticData
{
    public string eventTs; // 事件发生时间
    public StatisticParams eventParams; // 事件扩展字段集合

    public PlayStartStatisticData()
    {
        // Fixed type code, sent as the type key by PlayStartStatistic.
        type = "JUMP_DETAIL_PAGE";
    }
}

/// <summary>
/// 统计参数类
/// </summary>
[System.Serializable]
public class StatisticParams
{
    /// <summary>
    /// Shared as the params object by the click, expose and play-start events.
    /// </summary>
    public string pageID; // 当前页ID
    public string groupid; //groupid
    public string contentID; // 跳转的节目id
    public string url; //节目

    public string location; //应用横向滑动的坐标
    public string index; //应用纵向滑动的坐标
}
