using System;
using System.Collections.Generic;

namespace WelvoZa
{
    /// <summary>
    /// 内容详情(program/v2/cont/content-info)
    /// </summary>
    [Serializable]
    public class VideoDetailModel
    {
        /// <summary>
        /// 媒资ID
        /// </summary>
        public string AssetID;

        /// <summary>
        /// 剧集ID
        /// </summary>
        public string EpsID;

        /// <summary>
        /// 整剧媒资ID
        /// </summary>
        public string EpsAssetID;

        /// <summary>
        /// 总集数
        /// </summary>
        public int EpsCount;

        /// <summary>
        /// 名称
        /// </summary>
        public string Name;

        /// <summary>
        /// 简介
        /// </summary>
        public string Detail;

        /// <summary>
        /// 导演
        /// </summary>
        public string Director;

        /// <summary>
        /// 演员
        /// </summary>
        [Newtonsoft.Json.JsonProperty("actors")]
        public List<ActorModel> Actors;

        /// <summary>
        /// 海报
        /// </summary>
        public PicsModel Pics;

        /// <summary>
        /// H5海报
        /// </summary>
        public PicsModel H5pics;

        /// <summary>
        /// 节目类型编码
        /// </summary>
        public string ProgramType;

        /// <summary>
        /// 节目类型(MOVIE、TV_PLAY、VARIETY_SHOW、LIVE)
        /// </summary>
        public string ProgramTypeV2;

        /// <summary>
        /// 内容类型
        /// </summary>
        public string VideoType;

        /// <summary>
        /// 剧集分页大小
        /// </summary>
        public int PageSize;

        /// <summary>
        /// 剧集总数
        /// </summary>
        public int TotalCount;

        /// <summary>
        /// 更新至第几集的文案 (如 "更新至10集")
        /// </summary>
        public string UpdateEP;

        /// <summary>
        /// 本页剧集
        /// </summary>
        [Newtonsoft.Json.JsonProperty("datas")]
        public List<VideoContentDatasInDataModel> VideoContontDatasInData;

        /// <summary>
        /// 当前播放的一集
        /// </summary>
        [Newtonsoft.Json.JsonProperty("playing")]
        public VideoContentDatasInDataModel VideoContontPlayingData;

        /// <summary>
        /// 选集菜单的类型(电视剧、综艺), 由 ProgramTypeV2 得出
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public VideoProgramType VideoProgramType
        {
            get { return VideoProgramV2Type; }
        }

        /// <summary>
        /// ProgramTypeV2 对应的节目类型
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public VideoProgramType VideoProgramV2Type
        {
            get
            {
                switch (ProgramTypeV2)
                {
                    case "MOVIE":
                        return VideoProgramType.Movie;
                    case "TV_PLAY":
                        return VideoProgramType.TV;
                    case "VARIETY_SHOW":
                        return VideoProgramType.Variety_show;
                    case "LIVE":
                        return VideoProgramType.Live;
                    default:
                        return VideoProgramType.None;
                }
            }
        }
    }
}
