using UnityEngine;

//剧集码率数据
public class SeriesDownRateData
{
    public SeriesPlayData.RateType rateType; //类型
    public string mediaType; //格式
    public string rateDesc; //码率描述
    /// <summary>
    /// A download and a playback request each read their own rate field.
    /// </summary>
    public string codeRate; //码率 供下载使用
    public string usageCode; //供播放使用的码率
}
