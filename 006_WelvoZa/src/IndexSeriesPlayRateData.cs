/*
 * Wraps one play-rate entry with flags for first and last data.
 */
using UnityEngine;
using System;

/// <summary>
/// 大视频信息
/// </summary>
[Serializable]
public class IndexSeriesPlayRateData
{
    public bool isFirstData;
    public bool isLastData;
    public SeriesPlayRateData seriesPlayRateData;

}
