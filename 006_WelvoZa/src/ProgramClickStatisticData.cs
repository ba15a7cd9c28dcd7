/// <summary>
/// 节目点击统计数据
/// </summary>
public class ProgramClickStatisticData : AbstractStatisticData
{
    /// <summary>
    /// 事件发生时间
    /// </summary>
    public string eventTime;

    /// <summary>
    /// 节目名称
    /// </summary>
    public string title;

    /// <summary>
    /// 节目内容Id
    /// </summary>
    public string contentId;

    /// <summary>
    /// contentId and contentID are separate fields, each serialized under its own casing.
    /// </summary>
    public string location;
    public string pageID;
    public string contentID;
    public string index;
}
