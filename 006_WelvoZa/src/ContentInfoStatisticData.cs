using System;

/// <summary>
/// 点播获取节目详情统计数据类
/// </summary>
[System.Serializable]
public class ContentInfoStatisticData : AbstractQualityStatisticData
{
    /// <summary>
    /// 视频ID
    /// </summary>
    public string ContentID;

    /// <summary>
    /// 获取节目信息耗时
    /// </summary>
    public string loadTime;

    /// <summary>
    /// 开始记录时间戳
    /// </summary>
    public string timestamp;

    /// <summary>
    /// 获取节目详情成功错误码      0：成功
    /// </summary>
    public string result;

    /// <summary>
    /// 账号
    /// </summary>
    public string account;

    /// <summary>
    /// 设备id
    /// </summary>
    public string clientID;

    /// <summary>
    /// 本地网关ip
    /// </summary>
    public string localDns;

    /// <summary>
    /// 渠道号
    /// </summary>
    public string channelID;

    /// <summary>
    /// Type "11". loadTime, account, timestamp, clientID, channelID and localDns are filled at
    /// upload time.
    /// </summary>
    public ContentInfoStatisticData()
    {
        type = "11";
    }
}
