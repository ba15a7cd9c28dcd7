/// <summary>
/// 页面曝光统计参数
/// </summary>

public class PageShowStatisticData : AbstractStatisticData
    {
    /// <summary>
    /// 事件发生时间
    /// </summary>
    public string eventTime;
    /// <summary>
    /// 页面唯一ID
    /// </summary>
    public string pageId;
    /// <summary>
    /// 手机号码
    /// </summary>
    public string phoneNum;
    /// <summary>
    /// pageId and pageID are separate fields, each serialized under its own casing.
    /// </summary>
    public string location;
    public string pageID;
    public string index;
    }
