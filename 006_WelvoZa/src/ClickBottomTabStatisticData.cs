/*
 * Bottom-tab click record whose constructor presets type to CLICK_BOTTOM_TAB, the value
 * ClickBottomTabStatistic sends under type.
 */
using System;

/// <summary>
/// 底部tab页面点击统计数据类
/// </summary>
[System.Serializable]
public class ClickBottomTabStatisticData : AbstractQualityStatisticData
{
    public string eventTs; // 事件发生时间
    public StatisticParams eventParams; // 事件扩展字段集合
    public string pageName; // 跳转的页面名称

    public ClickBottomTabStatisticData()
    {
        type = "CLICK_BOTTOM_TAB";
    }
}
