/*
 * Exposure record; its constructor presets type to JUMP_INNER_PAGE, which ExposeDataStatistic
 * sends unchanged.
 */
using System;

/// <summary>
/// 曝光数据统计数据
/// </summary>
[System.Serializable]
public class ExposeDataStatisticData : AbstractQualityStatisticData
{
    public string eventTs; // 事件发生时间
    public StatisticParams eventParams; // 事件扩展字段集合

    public ExposeDataStatisticData()
    {
        type = "JUMP_INNER_PAGE";
    }
}
