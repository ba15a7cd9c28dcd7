using System.Collections.Generic;
using UnityEngine;
using System;
using LitJson;

/// <summary>
/// 大视频信息
/// </summary>
[Serializable]
public class ContentInfoData : BaseData
{
    //大视频包信息
    /// <summary>
    /// 分集或专辑ID
    /// </summary>
    public string epsID;
    /// <summary>
    /// 分集或专辑资源ID
    /// </summary>
    public string epsAssetID;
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
    /// 标签描述
    /// </summary>
    public string tip_msg;
    /// <summary>
    /// 导演
    /// </summary>
    public string director;
    /// <summary>
    /// 主演
    /// </summary>
    public string actor;
    /// <summary>
    /// 类型，比如：生活、旅行等拼接
    /// </summary>
    public string contentStyle;
    /// <summary>
    /// 国家/地区
    /// </summary>
    public string area;
    /// <summary>
    /// 简介
    /// </summary>
    public string detail;
    /// <summary>
    /// 评分
    /// </summary>
    public string score;
    /// <summary>
    /// 上映时间
    /// </summary>
    public string publishTime;

    /// <summary>
    /// 视频分集信息
    /// </summary>
    public List<SeriesData> seriesDatas;

    /// <summary>
    /// contDisplayType and contentType are kept next to the descriptive fields and have no summary
    /// of their own.
    /// </summary>
    public string contDisplayType;
    public string contentType;

    /// <summary>
    /// 集数统计 (本地下载的内容没有)
    /// </summary>
    public ContentStat stat;

    /// <summary>
    /// 集数统计: episode 总集数，series_num 已更新集数
    /// </summary>
    [Serializable]
    public class ContentStat
    {
        public int episode;
        public int series_num;
    }
}
