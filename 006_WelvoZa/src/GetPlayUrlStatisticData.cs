/// <summary>
///   获取播放地址统计数据类
/// </summary>
public class GetPlayUrlStatisticData : AbstractQualityStatisticData
{
    /// <summary>
    /// 开始记录时间戳
    /// </summary>
    public string timestamp;
    /// <summary>
    /// 视频ID
    /// </summary>
    public string ContentID;

    /// <summary>
    /// 播放发起前创建的sessionID（唯一）
    /// </summary>
    public string playSessionID;

    /// <summary>
    /// 获取播放地址消耗时间,说明：从点播开始到获取地址返回计算（注：VR端）
    /// </summary>
    public string loadTime;

    /// <summary>
    /// 鉴权结果 0：成功
    /// </summary>
    public string Result;

    /// <summary>
    /// 账号
    /// </summary>
    public string account;

    /// <summary>
    /// 视频的类型     超高清8K/Vivid/360/2D 视频/3D 视频
    /// </summary>
    public string videoType;

    /// <summary>
    /// Type "22". loadTime, account and timestamp are filled by GetPlayUrlQualityStatistic at
    /// upload time.
    /// </summary>
    public GetPlayUrlStatisticData()
    {
        type = "22";
    }
}
