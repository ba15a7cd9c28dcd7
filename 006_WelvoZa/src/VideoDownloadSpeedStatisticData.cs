using System;

/// <summary>
/// 视频下载速度统计类
/// </summary>
[System.Serializable]
public class VideoDownloadSpeedStatisticData : AbstractQualityStatisticData
{
    /// <summary>
    /// 视频文件大小
    /// </summary>
    public string size;

    /// <summary>
    /// 视频文件地址
    /// </summary>
    public string downloadUrl;

    /// <summary>
    /// 视频文件下载时长
    /// </summary>
    public string downloadTime;

    /// <summary>
    /// 视频ID
    /// </summary>
    public string ContentID;

    /// <summary>
    /// 开始记录时间戳
    /// </summary>
    public string timestamp;

    /// <summary>
    /// 账号
    /// </summary>
    public string account;

    /// <summary>
    /// 当前网络类型：  0：移动：Mobi   1：WIFI：Wifi   2：广电：GuangDian
    /// </summary>
    public string networkType;

    /// <summary>
    /// 非直播传
    /// </summary>
    public string rateType;

    /// <summary>
    /// 记录缓存路径
    /// </summary>
    public string cacheFileName;

    /// <summary>
    /// 下载结果 0：成功
    /// </summary>
    public string result;

    /// <summary>
    /// 播放时长
    /// </summary>
    public string playTime;

    /// <summary>
    /// 渠道号
    /// </summary>
    public string channelID;

    /// <summary>
    /// 本地网关ip
    /// </summary>
    public string localDns;

    /// <summary>
    /// Passed through as the caller sets it.
    /// </summary>
    public string downloadSession;//下载统计id

    /// <summary>
    /// Type "14". At upload, downloadTime is set to elapsed milliseconds and playTime is always
    /// "0".
    /// </summary>
    public VideoDownloadSpeedStatisticData()
    {
        type = "14";
    }
}
