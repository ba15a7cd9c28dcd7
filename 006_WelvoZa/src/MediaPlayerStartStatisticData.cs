/// <summary>
/// 播放开始统计框架数据类
/// </summary>
public class MediaPlayerStartStatisticData : AbstractStatisticData
{
    public string title;
    public string Session;
    public string rateType;
    public string networkType;
    public string MG_URL_LOAD_TIME;
    public string MG_MSG_TIME;
    public string MG_MSG_START_TIME;
    public string MG_MSG_PROGRAM_URL;
    public string MG_MSG_GETURL_TIME;
    public string MG_MSG_FFRAME_TIME;
    public string LastSession;
    public string jid;
    public string is_advertise;
    public string ContentId;
    public string chipSet;

    /// <summary>
    /// The field initializer sets type to 56000004 on every new instance. Unlike the quality data
    /// classes, this class declares its own type field rather than inheriting one.
    /// </summary>
    public string type = "56000004"; //统计类型
}
