/*
 * Extends the statistic base with a type string, which the derived constructors preset.
 */
using System;

[System.Serializable]
public class AbstractQualityStatisticData : AbstractStatisticData
{
    /// <summary>
    /// 统计类型
    /// </summary>
    public string type;
}
