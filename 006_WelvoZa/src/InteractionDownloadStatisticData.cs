using System;

/// <summary>
/// 互动下载统计数据类
/// </summary>
[System.Serializable]
public class InteractionDownloadStatisticData : AbstractQualityStatisticData
{
    public string eventTs; //事件发生时间
    public DownloadStatisticParams eventParams; //事件扩展字段集合

    public InteractionDownloadStatisticData()
    {
        // Fixed type; InteractionDownloadStatistic sends it with a formatted date for eventTs.
        type = "INTERACTION_DOWNLOAD_FAIL";
    }
}


/// <summary>
/// 下载数据统计参数类
/// </summary>
public class DownloadStatisticParams
{
    /// <summary>
    /// Every value is a string, including the byte counts, because the whole object is serialized
    /// into the params text.
    /// </summary>
    public string contentID; // 节目ID
    public string reason; //失败原因
    public string location; //应用在主界面中的坐标
    public string requiredspaceinbytes; //平均下载文件大小
    public string butfreespaceinbytes; //用户剩余存储空间
    public string breakpointinbytes; //设备存储空间不足时回退的断点数据大小
    public string cdnIp; //Cdn地址信息
    public string cdnId; //Cdn 域名id
    public string index; //应用在主界面中的坐
    public string downloadSession; //表示每次下载的唯一表示（和播放一样）
}
