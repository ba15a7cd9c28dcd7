using System;

/// <summary>
/// Appstore 底部tab页面点击统计数据类
/// </summary>
[System.Serializable]
public class AppstoreClickBottomTabStatisticData : AbstractQualityStatisticData
{
    /// <summary>
    /// No constructor here assigns type, unlike the other data classes.
    /// </summary>
    public string eventTs; // 事件发生时间
    public AppstorenativeParams @params;
}
