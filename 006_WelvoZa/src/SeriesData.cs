using System;
using UnityEngine;

/// <summary>
/// 大视频信息
/// </summary>
[Serializable]
public class SeriesData : BaseData
{
    //大视频包信息
    /// <summary>
    /// 内容ID
    /// </summary>
    public string contId;
    /// <summary>
    /// 资产ID
    /// </summary>
    public string assetId;//id与assetId区别
    /// <summary>
    /// 名称
    /// </summary>
    public string name;
    /// <summary>
    /// 内部ID
    /// </summary>
    public string id;//id与内容Id区别
    /// <summary>
    /// 默认逻辑推导,可以设置topic比如设置VIP
    /// </summary>
    public string tip_code;
    /// <summary>
    /// 标签描述  在线观看（描述）  
    /// </summary>
    public string tip_msg;
    /// <summary>
    /// 下载码流编码 可播放（boolean）
    /// </summary>
    public string download_code;
    /// <summary>
    /// 下载码流描述  在线观看（描述）  
    /// </summary>
    public string download_msg;
    /// <summary>
    /// 时长
    /// </summary>
    public string duration;
    /// <summary>
    /// 简介
    /// </summary>
    public string detail;

    public string picture_H_low;//低分辨率横图
    public string picture_H_high;//高分辨率横图
    public string picture_V_low;//低分辨率竖图
    public string picture_V_high;//高分辨率竖图

    /// <summary>
    /// A per-episode existence check kept alongside the server fields.
    /// </summary>
    public CheckVideoExist checkVideo;//检查视频是否存在

    //客户端自封装
    public int assetIndex;
}
