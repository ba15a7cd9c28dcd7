using System;

/// <summary>
/// 图片下载速度统计类
/// </summary>
[System.Serializable]
public class PictureDownloadSpeedStatisticData : AbstractQualityStatisticData
{
    /// <summary>
    /// 开始记录时间戳
    /// </summary>
    public string timestamp;
    /// <summary>
    /// 账号
    /// </summary>
    public string account;

    /// <summary>
    /// 下载图片耗时
    /// </summary>
    public string loadTime;

    /// <summary>
    /// 下载图片大小
    /// </summary>
    public string size;

    /// <summary>
    /// 图片编号
    /// </summary>
    public string picID;

    /// <summary>
    /// 图片下载结果  0：失败   1：成功
    /// </summary>
    public string result;

    /// <summary>
    /// 图片服务器ip
    /// </summary>
    public string picIP;

    /// <summary>
    /// 节目播放地址
    /// </summary>
    public string programeUrl;

    /// <summary>
    /// Type "19". loadTime, account and timestamp are filled at upload time.
    /// </summary>
    public PictureDownloadSpeedStatisticData()
    {
        type = "19";
    }
}
