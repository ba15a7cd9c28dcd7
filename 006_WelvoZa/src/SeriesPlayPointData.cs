/*
 * Serializable start and end points of a video, each with a description, an integer time value and
 * a picture uri.
 */
using System;
using UnityEngine;

/// <summary>
/// 大视频包播放位置信息
/// </summary>
[Serializable]
public class SeriesPlayPointData
{
    [Serializable]
    public class PointData
    {
        public string detail;//起始点描述
        public int dot;//起始点时长  
        public string pic_uri;//图片uri
    }
    public PointData startPoint;
    public PointData endPoint;
}
