using System;
using System.Collections.Generic;

namespace WelvoZa
{
    /// <summary>
    /// 播放地址(playurl-vr/v1/play/playurl)
    /// </summary>
    [Serializable]
    public class VideoPlayUrlModel
    {
        /// <summary>
        /// 节目信息
        /// </summary>
        public VideoPlayUrlContentModel Content;

        /// <summary>
        /// 当前清晰度的播放地址
        /// </summary>
        public UrlInfoModel UrlInfo;

        /// <summary>
        /// 各清晰度的播放地址
        /// </summary>
        public List<UrlInfoModel> UrlInfos;

        /// <summary>
        /// 可选清晰度
        /// </summary>
        public List<MediaFileModel> MediaFiles;

        /// <summary>
        /// 是否直播(由客户端按接口返回码设置)
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool isLive;
    }

    /// <summary>
    /// 播放地址中的节目信息
    /// </summary>
    [Serializable]
    public class VideoPlayUrlContentModel
    {
        /// <summary>
        /// 节目ID
        /// </summary>
        public string ContId;

        /// <summary>
        /// 节目名称
        /// </summary>
        public string ContName;

        /// <summary>
        /// 媒资ID
        /// </summary>
        public string AssetId;

        /// <summary>
        /// 整剧节目ID
        /// </summary>
        public string serialContentId;

        /// <summary>
        /// 时长(秒)
        /// </summary>
        public string Duration;

        /// <summary>
        /// 产品包ID
        /// </summary>
        public string PrdPackageId;

        /// <summary>
        /// 是否需要鉴权
        /// </summary>
        public bool NeedAuth;

        /// <summary>
        /// VR内容类型, 为空表示普通视频
        /// </summary>
        public string VrContentType;

        /// <summary>
        /// 视角: 1 为360, 2 为180
        /// </summary>
        public string ViewDegree;

        /// <summary>
        /// 维度: 为空或 2 表示平面, 其他为立体
        /// </summary>
        public string Dimension;

        /// <summary>
        /// 3D格式: 1 为左右, 2 为上下
        /// </summary>
        public string FormatOf3D;
    }
}
