/// <summary>
/// 播放终止统计框架数据类
/// </summary>
public class MediaPlayerEndStatisticData : AbstractStatisticData
{
    public string title;
    /// <summary>
    /// Field names go into the JSON exactly as cased here, so keep them unchanged.
    /// </summary>
    public string SubsessionServiceURL;     // 播放地址
    public string SubsessionServiceIP;     //资源地址
    public string Subsession;     //唯一标识播放的Id
    public string Session;    //每次播放的唯一id
    public string rateType;   //清晰度
    public string PlayDuration;   //观看时长
    public string networkType;    //网络类型
    public string MG_MSG_TIME;
    public string jid;    //highVQt播放串讯单
    public string is_advertise;    // 广告
    public string HostIP;     //去播放那的ip
    public string EndTime;     //关闭播放器时的时间
    public string DataUsage;
    public string ContentId;
    public string chipSet;
    public string BeginTime;    //开始播放器的时间

    /// <summary>
    /// A field initializer, because this class derives straight from AbstractStatisticData, which
    /// has no type field.
    /// </summary>
    public string type = "57000000"; //统计类型 
}
