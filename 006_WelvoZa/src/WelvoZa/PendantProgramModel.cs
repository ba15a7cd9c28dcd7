using System;
using System.Collections.Generic;

namespace WelvoZa
{
    /// <summary>
    /// Event or live-room item shown in a pendant; derives from Exposable, so each instance tracks
    /// whether it was already reported as seen for a given pvTag.
    /// </summary>
    [Serializable]
    public class PendantProgramModel : Exposable
    {
        /// <summary>
        /// 内容ID：女生用这个字段区分内容
        /// </summary>
        public string mgdbId;

        /// <summary>
        /// 房间分享ID
        /// </summary>
        public string roomId;

        /// <summary>
        /// 游戏ID(pId)
        /// </summary>
        public string gameId;

        /// <summary>
        /// 房间的景深戏是否可转发直播间
        /// </summary>
        public int isShare;

        /// <summary>
        /// 赛事主标题；
        /// </summary>
        public string title;

        /// <summary>
        /// 赛事副标题；
        /// </summary>
        public string viceTitle;

        /// <summary>
        /// 简短简介
        /// </summary>
        public string description;

        /// <summary>
        /// 海报图片
        /// </summary>
        public PicsModel img;

        /// <summary>
        /// 此内容的预约开始时间；
        /// </summary>
        public long startTime;

        /// <summary>
        /// 此内容的预约结束时间
        /// </summary>
        public long endTime;

        /// <summary>
        /// VR 平台专用的图片
        /// </summary>
        public string padImg;

        /// <summary>
        ///赛事ID
        /// </summary>
        public string competitionId;

        /// <summary>
        ///赛事名称
        /// </summary>
        public string competitionName;

        /// <summary>
        /// 赛季ID
        /// </summary>
        public string seasonId;

        /// <summary>
        /// 赛季名称
        /// </summary>
        public string seasonName;

        /// <summary>
        /// 轮次Id
        /// </summary>
        public string roundId;

        /// <summary>
        //该场比赛的赛事类型。 
        ///0-单场赛事
        ///1-赛季赛事
        /// </summary>
        public int competitionType;

        /// <summary>
        //轮次阶段信息
        /// </summary>
        public string stageRoundName;

        /// <summary>
        /// 实况视频（赛事预览、专家解读、内容预览）
        /// </summary>
        public List<Trailer> trailers;

        /// <summary>
        /// 直播间ID
        /// </summary>
        public string pId;

        /// <summary>
        /// 活动类型，1为直播活动，2为预立活动
        /// </summary>
        public string activityType;

        /// <summary>
        /// 比赛开始时间，用于产品包判断比赛是否开始，需要独自区分直播活动
        /// </summary>
        public string matchStartTime;

        /// <summary>
        ///报名ID，用于接口鉴权参数
        /// </summary>
        public string sportItemId;

        /// <summary>
        /// 赛事Logo
        /// </summary>
        public string competitionLogo;

        /// <summary>
        /// 产品包ID，需要单独跳转直播活动后，使用直播活动相关的付费墙
        /// </summary>
        public string prdpackId;

        /// <summary>
        /// 正式赛事第二阶段关闭付费墙
        /// </summary>
        public string pricingStage;

        /// <summary>
        ///直播间背景图片
        /// </summary>
        public string coverImg;

        /// <summary>
        /// 分享给好友
        /// </summary>
        public string shareTitle;

        /// <summary>
        /// h5页面使用的图片，区别于海报图
        /// </summary>
        public PicsModel h5pic;

        /// <summary>
        /// //聊天室开始时间
        /// </summary>
        public long chatBoxStartTime;
        /// <summary>
        /// //聊天室结束时间
        /// </summary>
        public long chatBoxEndTime;

        /// <summary>
        /// 直播内容Id
        /// </summary>
        public string liveContId;

        /// <summary>
        /// //云推导播开始时间
        /// </summary>
        public long cloudStartTime;
        /// <summary>
        /// //云推导播结束时间
        /// </summary>
        public long cloudEndTime;

        /// <summary>
        /// 点赞数
        /// </summary>
        public long keys;

        /// <summary>
        /// 入口mgdbName
        /// </summary>
        public string mgdbName;

        /// <summary>
        /// 搜索关键词
        /// </summary>
        public string keyword;

        /// <summary>
        //精彩看点描述
        /// </summary>
        public string subTitle;

        /// <summary>
        /// 获取弹幕墙是否开启
        /// </summary>
        public bool isCombat;

        /// <summary>
        /// Lists and team slots may be absent in the payload and then stay null; check before
        /// iterating.
        /// </summary>
        public List<LivingRecommendDataModel> explanationList; // 专家直播
        public List<LivingRecommendDataModel> replayList; // 精彩回看
        public List<PresentersModel> presenters; // 讲解员列表

        /// <summary>
        /// Both the full team list and the two single slots teamA and teamB can arrive; nothing
        /// here keeps them in step.
        /// </summary>
        public List<ConFrontTeamModel> confrontTeams;
        public ConFrontTeamModel teamA;
        public ConFrontTeamModel teamB;
    }

    /// <summary>
    /// 专家讲解直播数据
    /// </summary>
    [Serializable]
    public class LivingRecommendDataModel
    {
        /// <summary>
        /// Field names here use their own casing (prdpack_id, imgage, pID) and must match the
        /// payload keys exactly to be filled.
        /// </summary>
        public string duration; //时间段
        public string prdpack_id;
        public int pricing_stage;
        public string name;
        public PicsModel imgage;
        public string pID;
        public string mgdbId;
        public string isShare;
        public long startTime;
        public long endTime;
        public string startTimeStr;
        public string replayIsShare;
        public string liveIsShare;
        public PicsModel h5pic;
        public string subTitle;
        /// <summary>
        /// 时移开始/结束时间；为 0 时用 startTime/endTime
        /// </summary>
        public long soltStartTime;
        public long soltEndTime;
        public List<LivingNarratorInfo> narratorInfo;
        public ActionModel action;
    }

    /// <summary>
    /// 预告片数据
    /// </summary>
    [Serializable]
    public class Trailer
    {
        /// <summary>
        /// 直播ID
        /// </summary>
        public string pID;

        /// <summary>
        /// SYYG赛事预告（"type":"TRAILER"  - 赛事预告，"type":"SNEAK_PEEK"  - 内容预览，"type":"EXPERT_INTERPRETATION"  - 专家解读类型）
        /// </summary>
        public string type;

        /// <summary>
        /// （活动日期与时间）
        /// </summary>
        public TipModel tip;

        /// <summary>
        /// h5pic支持内部跳转h5内页
        /// </summary>
        public PicsModel h5pic;

        /// <summary>
        /// 列表图片
        /// </summary>
        public PicsModel image;
    }

    /// <summary>
    /// 赛程球队数据
    /// </summary>
    public class ConFrontTeamModel
    {
        /// <summary>
        /// 队伍ID
        /// </summary>
        public string id;
        
        /// <summary>
        /// 队伍名称
        /// </summary>
        public string name;
        
        /// <summary>
        /// 支持数
        /// </summary>
        public int supports;
        
        /// <summary>
        /// 队徽地址
        /// </summary>
        public string image;

        /// <summary>
        /// 队伍得分
        /// </summary>
        public int score;

    }

    /// <summary>
    /// Only the presenter name is mapped; other keys in each entry are ignored.
    /// </summary>
    [Serializable]
    public class PresentersModel
    {
        public string name;
    }
}
