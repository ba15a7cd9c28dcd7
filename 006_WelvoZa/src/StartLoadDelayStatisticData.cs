using System;

/// <summary>
/// 播放首帧时长统计类
/// </summary>
[System.Serializable]
public class StartLoadDelayStatisticData : AbstractQualityStatisticData
{
    /// <summary>
    /// 00 成功   01  失败
    /// </summary>
    public string result;

    /// <summary>
    /// 首帧时长
    /// </summary>
    public string loadTime;

    /// <summary>
    /// Holds the same elapsed milliseconds as loadTime.
    /// </summary>
    public string totalLoadTime;//P3统计

    /// <summary>
    /// 开始记录时间戳
    /// </summary>
    public string timestamp;

    /// <summary>
    /// 账号
    /// </summary>
    public string account;

    /// <summary>
    /// 渠道号
    /// </summary>
    public string channelID;

    /// <summary>
    /// 失败原因
    /// </summary>
    public string reason;

    /// <summary>
    /// 客户端ID
    /// </summary>
    public string clientID;

    /// <summary>
    /// 当前网络类型：  0：移动：Mobi   1：WIFI：Wifi   2：广电：GuangDian
    /// </summary>
    public string networkType;

    /// <summary>
    /// Type "10". The upload writes only "Mobi" or "Wifi" to networkType.
    /// </summary>
    public StartLoadDelayStatisticData()
    {
        type = "10";
    }
}
