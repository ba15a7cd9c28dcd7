using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 大视频播放信息
/// </summary>
[Serializable]
public class SeriesPlayData :BaseData
{
    /// <summary>
    /// 播放形式
    /// </summary>
    public enum PlayType
    {
        //默认为：2D
        _2D,
        //3D左右格式
        _3DLeftRight,
        //3D上下格式
        _3DTopBottom,
        //360全景  【默认类型为全景】
        _Pano,
        //360全景格式左右格式
        _PanoLeftRight,
        //360全景格式上下格式
        _PanoTopBottom,
        //180全景
        _HalfPano,
        //180全景格式左右格式
        _HalfPanoLeftRight,
        //180全景格式上下格式
        _HalfPanoTopBottom
    }
    /// <summary>
    /// Values start at _2D = 0, so an unset playType reads as 2D.
    /// </summary>
    public PlayType playType;
    /// <summary>
    /// 清晰度等级
    /// </summary>
    public enum RateType
    {
        /// <summary>
        /// Quality levels start at 1 and rise with quality. An unset RateType field holds 0, which
        /// matches none of these names.
        /// </summary>
        _标清 = 1,
        _高清 = 2,
        _720P = 3,
        _1080P = 4,
        _2K = 5,
        _4K = 6,
        _原画50帧HDR = 7,
        _真4K投电视专享 = 8,
    }
    public string code;

    public string playUrl;//视频图片位置

    public string urlType;//已传递的播放URL类型 流媒体URL 
    /// <summary>
    /// Holds a RateType value, not a list index, despite its name.
    /// </summary>
    public RateType seriesPlayRateIndex;//当前视频播放的清晰度等级

    public List<SeriesPlayRateData> seriesPlayRateDatas;
}
