using System;
using System.Collections.Generic;

namespace IxbeTiaNet.Log.UITools.Search.GetReqTest
{
    [Serializable]
    public class EpisodeItem
    {
        /// <summary>
        /// 时长
        /// </summary>
        public string duration;
        /// <summary>
        /// 名称
        /// </summary>
        public string name;
        /// <summary>
        /// 图片
        /// </summary>
        public PictureVo pics;
        /// <summary>
        /// 分集ID
        /// </summary>
        public string programId;

        /// <summary>
        /// 标记
        /// </summary>
        public string tip;
    }

    [Serializable]
    public class PictureVo
    {
        /// <summary>
        /// 横型图片低分
        /// </summary>
        public string lowResolutionH;

        /// <summary>
        /// 竖型图片低分
        /// </summary>
        public string lowResolutionV;

        /// <summary>
        /// 横型图片高分
        /// </summary>
        public string highResolutionH;

        /// <summary>
        /// 竖型图片高分
        /// </summary>
        public string highResolutionV;
    }

    [Serializable]
    public class PortalContentInfo
    {
        /// <summary>
        /// 内容类型： 0单一短视频·内容类型 1单一长视频·内容类型 2·短视频聚合内容类型 3长片（包括明星）和短视频·聚合内容类型
        /// </summary>
        public int contentType;
        /// <summary>
        /// 短视频数据体，与智能客户端定义数据体相同
        /// </summary>
        public PortalContentVO shortMediaAsset;

        /// <summary>
        /// 汇聚搜索的播出信息
        /// </summary>
        public PortalMediaClusterInfo mediaClusterInfo;
        /// <summary>
        /// 明星出演的系列影片,截取long_videos的前几个内容
        /// </summary>
        public List<PortalContentVO> relatedLongMedias;
        /// <summary>
        /// 明星相关的影片和粉丝列表
        /// </summary>
        public PortalStarLongMedia starMedia;
    }

    /// <summary>
    /// 明星相关的影片和粉丝列表
    /// </summary>
    [Serializable]
    public class PortalStarLongMedia
    {
        /// <summary>
        /// 明星信息
        /// </summary>
        public StarInfo starInfo;
        /// <summary>
        /// 长视频资产列表，与智能客户端定义视频内容数据体相同
        /// </summary>
        public List<PortalContentVO> longMediaAssetList;
        /// <summary>
        /// 内容类型列表
        /// </summary>
        public List<ContDisplayType> contDisplayTypeList;
    }

    /// <summary>
    /// 明星信息
    /// </summary>
    [Serializable]
    public class StarInfo
    {
        /// <summary>
        /// 出生地
        /// </summary>
        public string birthPlace;
        /// <summary>
        /// 简介
        /// </summary>
        public string brief;
        /// <summary>
        /// 推荐
        /// </summary>
        public string recommends;
        /// <summary>
        /// 出生日期
        /// </summary>
        public string starBirthday;
        /// <summary>
        /// 明星ID
        /// </summary>
        public string starId;
        /// <summary>
        /// 头像
        /// </summary>
        public string starImg;
        /// <summary>
        /// 明星名称
        /// </summary>
        public string starName;
        /// <summary>
        /// 职业
        /// </summary>
        public string starVocation;
    }

    /// <summary>
    /// 智能客户端定义视频内容数据体
    /// </summary>
    [Serializable]
    public class PortalContentVO
    {
        /// <summary>
        /// 动作
        /// </summary>
        public PortalAction action;
        /// <summary>
        /// 演员列表
        /// </summary>
        public string actor;
        /// <summary>
        /// 标签
        /// </summary>
        public string contDisplayType;
        /// <summary>
        /// 内容格式类型
        /// </summary>
        public string contFormType;
        /// <summary>
        /// 题材类型, 用逗号分割
        /// </summary>
        public string contentStyle;
        /// <summary>
        /// 内容类型
        /// </summary>
        public string contentType;
        /// <summary>
        /// 剧情详情
        /// </summary>
        public string detail;
        /// <summary>
        /// 资产ID
        /// </summary>
        public string assetID;
        /// <summary>
        /// 导演列表
        /// </summary>
        public string director;
        /// <summary>
        /// 扩展信息
        /// </summary>
        public PortalExtraDataVO extraData;
        /// <summary>
        /// 是否存在独家版权该字段废弃
        /// </summary>
        public string iQiyiLogo;
        /// <summary>
        /// 是否长视频 1： 长非明星， 2：长明星 ， 0：短
        /// </summary>
        public int? isLong;
        /// <summary>
        /// 媒体尺寸
        /// </summary>
        public string mediaSize;
        /// <summary>
        /// 媒体源：//OTT/华数 /CNTV
        /// </summary>
        public string mediaSource;
        /// <summary>
        /// 显示画质：超高清4K8K/高清/标清
        /// </summary>
        public string mode;
        /// <summary>
        /// 名称
        /// </summary>
        public string name;
        /// <summary>
        /// 视频ID
        /// </summary>
        public string pID;
        /// <summary>
        /// 页码
        /// </summary>
        public string pageNum;
        /// <summary>
        /// 视频图片
        /// </summary>
        public PictureVo pics;
        /// <summary>
        /// 倒计时
        /// </summary>
        public string playCountdown;
        /// <summary>
        /// 地区
        /// </summary>
        public string programHost;
        /// <summary>
        /// 视频类型
        /// </summary>
        public string programType;
        /// <summary>
        /// Sent alongside programType and has no summary of its own.
        /// </summary>
        public string programTypeV2;
        /// <summary>
        /// 发布时间
        /// </summary>
        public string publishTime;
        /// <summary>
        /// 推荐长视频
        /// </summary>
        public List<PortalContentVO> recommendLongVideos;
        /// <summary>
        /// 排序序号
        /// </summary>
        public string recordIndex;
        /// <summary>
        /// 相关短视频
        /// </summary>
        public List<PortalContentVO> relatedShortVideos;
        /// <summary>
        /// 评分
        /// </summary>
        public string score;
        /// <summary>
        /// 副标题
        /// </summary>
        public string subTitle;
        /// <summary>
        /// 子视频列表。比如长视频，每一集为一个子视频
        /// </summary>
        public List<PortalContentVO> subVideos;
        /// <summary>
        /// The tip object carries a code, a message and newTip.
        /// </summary>
        public Tip tip;
        /// <summary>
        /// 标题
        /// </summary>
        public string title;
        /// <summary>
        /// 更新集数推荐给下游的 描述
        /// </summary>
        public string updateDesc;
        /// <summary>
        /// 最新集数
        /// </summary>
        public string updateEP;
        /// <summary>
        /// 更新时间描述
        /// </summary>
        public string updateTimeDesc;
        /// <summary>
        /// 总更新数
        /// </summary>
        public string updateV;
        /// <summary>
        /// 视频类型
        /// </summary>
        public string videoType;
        /// <summary>
        /// 赛事状态 点播或回看状态
        /// </summary>
        public string way;
        /// <summary>
        /// 年份
        /// </summary>
        public string year;
        /// <summary>
        /// 立刻热搜的字段是否有对应的详情页
        /// </summary>
        public string haveDetailsPage;
        /// <summary>
        /// 上传者UGC字段
        /// </summary>
        public string uploader;
        /// <summary>
        /// 点击播放按钮toast提示，用于【立即体验】
        /// </summary>
        public string openDesc;
        /// <summary>
        /// 点击播放按钮跳转的链接，用于【立即体验】
        /// </summary>
        public string openUrl;

        /// <summary>
        /// ugc nests another PortalContentVO of the same shape.
        /// </summary>
        public PortalContentVO ugc;

        public subTxt subTxt;
    }
    [Serializable]
    public class subTxt
    {
        public string txt;
        public string subTxtStyle;
    }
    [Serializable]
    public class PortalExtraDataVO
    {
        /// <summary>
        /// episodeList holds structured episode items. The string lists below give the same
        /// episodes as separate columns.
        /// </summary>
        public List<EpisodeItem> episodeList;
        /// <summary>
        /// 分集个数
        /// </summary>
        public int episodeSize;
        /// <summary>
        /// 分集列表
        /// </summary>
        public List<string> episodes;
        /// <summary>
        /// 分集名字列表
        /// </summary>
        public List<string> episodesNames;
        /// <summary>
        /// 分集角标信息列表
        /// </summary>
        public List<string> episodesTips;
    }

    [Serializable]
    public class PortalAction
    {
        public Params @params;
        public string type;    
    }
    [Serializable]
    public class Params
    {
        public string contentID;
        public string location;
        public string pageID;
        public string url;
    }
    [Serializable]
    public class Tip
    {
        public string code;
        public string msg;
        public string newTip;
    }

    /// <summary>
    /// 汇聚搜索的播出信息
    /// </summary>
    [Serializable]
    public class PortalMediaClusterInfo
    {
        /// <summary>
        /// 名称
        /// </summary>
        public string clusterName;
        /// <summary>
        /// 媒体资产列表
        /// </summary>
        public List<PortalContentVO> mediaAssetList;
        /// <summary>
        /// 查询结果的数量
        /// </summary>
        public int resultNum;
        public string pageId;
        public string url;
    }
}
