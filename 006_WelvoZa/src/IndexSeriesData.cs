/*
 * Pairs one episode with its index and an isDown flag.
 */
using UnityEngine;
using System;

/// <summary>
/// 大视频信息
/// </summary>
[Serializable]
public class IndexSeriesData
{
    public int index;
    public SeriesData seriesData;
    public bool isDown;
}
