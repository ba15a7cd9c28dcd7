using System;
using UnityEngine;

/// <summary>
/// 大视频信息
/// </summary>
[Serializable]
public class SeriesPlayRateData : BaseData
{
    public string usageCode;//url资源编码
    public string mediaType;//播放类型
    public string codeRate;//码流编码

    public string rateDesc;//描述

    /// <summary>
    /// Must use the same RateType scale as SeriesPlayData.seriesPlayRateIndex for the two to be
    /// compared.
    /// </summary>
    public SeriesPlayData.RateType rateType;//清晰度等级
    public bool needAuth;//是否需要鉴权播放etc
}
