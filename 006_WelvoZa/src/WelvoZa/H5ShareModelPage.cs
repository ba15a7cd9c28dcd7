using System.Collections.Generic;
using System;
using ZalteRia;
using Newtonsoft.Json.Linq;

namespace WelvoZa
{
    /// <summary>
    /// share
    /// </summary>
    [Serializable]
    public class H5ShareModel
    {
        /// <summary>
        /// share main title
        /// </summary>
        public string shareMainTitle;
        /// <summary>
        /// share sub title
        /// </summary>
        public string shareSubTitle;
        /// <summary>
        /// share url
        /// </summary>
        public string shareUrl;
        /// <summary>
        /// share icon path
        /// </summary>
        public string shareIcon;
    }

    /// <summary>
    /// pics
    /// </summary>
    [Serializable]
    public class PicsModel
    {
        /// <summary>
        /// low resolution h
        /// </summary>
        public string lowResolutionH;
        /// <summary>
        /// low resolution v
        /// </summary>
        public string lowResolutionV;
        /// <summary>
        /// low resolution v34
        /// </summary>
        public string lowResolutionV34;
        /// <summary>
        /// high resolution h
        /// </summary>
        public string highResolutionH;
        /// <summary>
        /// high resolution v
        /// </summary>
        public string highResolutionV;
        /// <summary>
        /// high resolution v34
        /// </summary>
        public string highResolutionV34;
    }

    /// <summary>
    /// 版本控制
    /// </summary>
    [Serializable]
    public class MGVersionModel
    {
        /// <summary>
        /// 全版本屏蔽
        /// </summary>
        public int isAllVersion;

        /// <summary>
        /// 最小允许的版本
        /// </summary>
        public long min = -1;

        /// <summary>
        /// 最大允许的版本
        /// </summary>
        public long max = -1;
    }

    /// <summary>
    /// Single string switch; its values are not checked here.
    /// </summary>
    [Serializable]
    public class BaselineModel
    {
        public string baselineShow { get; set; }
    }

    /// <summary>
    /// Trace of cached data; it can nest another trace of the same type.
    /// </summary>
    [Serializable]
    public class CacheTraceVOModel
    {
        public string refreshTime { get; set; }
        public string updateTime { get; set; }
        public string hostname { get; set; }
        public string description { get; set; }
        public CacheTraceVOModel cacheTraceVO { get; set; }
    }

    /// <summary>
    /// 数据源网络，类型
    /// </summary>
    [Serializable]
    public class DataSourceRequestModel
    {
        /// <summary>
        /// 请求方式
        /// </summary>
        public string method { get; set; }
        /// <summary>
        /// 更新时间
        /// </summary>
        public string dataRefresh { get; set; }
        /// <summary>
        /// poolId
        /// </summary>
        public string poolId { get; set; }
        /// <summary>
        /// header请求头
        /// </summary>
        public Header header { get; set; }
        /// <summary>
        /// url
        /// </summary>
        public string uri { get; set; }
        /// <summary>
        /// 类型
        /// </summary>
        public string dataSourceType { get; set; }
        /// <summary>
        /// 超时时间
        /// </summary>
        public int timeout { get; set; }

        /// <summary>
        /// 請求頭
        /// </summary>
        [Serializable]
        public class Header
        {
            /// <summary>
            /// Header values are plain strings and may be null when not sent.
            /// </summary>
            public string clientCityId { get; set; }
            public string provinceCode { get; set; }
            public string mobile { get; set; }
            public string userId { get; set; }
            public string deviceId { get; set; }
        }
    }

    /// <summary>
    /// Extra area data for a component; screenList stays a raw JArray so any shape can be kept.
    /// </summary>
    [Serializable]
    public class ExtraDataModel
    {
        /// <summary>
        /// 专区id
        /// </summary>
        public string id;
        /// <summary>
        /// 专区名称
        /// </summary>
        public string text;
        /// <summary>
        ///  标签
        /// </summary>
        public List<Label> labels;
        /// <summary>
        /// 公告
        /// </summary>
        public List<NoticesModel> notices;
        /// <summary>
        /// 类型
        /// </summary>
        public string type;
        /// <summary>
        /// 跳转地址
        /// </summary>
        public string url;
        /// <summary>
        /// 权益有效期
        /// </summary>
        public string Validity;

        /// <summary>
        /// Goods identifier, mapped as is.
        /// </summary>
        public string goodsID;

        /// <summary>
        /// Tab entries for the area; null when absent.
        /// </summary>
        public List<TabMenuModel> menus;

        public Newtonsoft.Json.Linq.JArray screenList;

        /// <summary>
        /// Label derives from Exposable, so each label tracks its own exposure.
        /// </summary>
        [Serializable]
        public class Label : Exposable
        {
            /// <summary>
            /// 背景图地址
            /// </summary>
            public string backgroundImage;
            /// <summary>
            /// 标题
            /// </summary>
            public string title;
            /// <summary>
            /// 默认文字颜色
            /// </summary>
            public string defaultTextColor;
            /// <summary>
            /// 标识
            /// </summary>
            public string actionId;
            /// <summary>
            /// 副标题
            /// </summary>
            public string subTitle;
            /// <summary>
            /// 图标
            /// </summary>
            public string icon;
            /// <summary>
            /// 描述
            /// </summary>
            public string description;
            /// <summary>
            /// 标签
            /// </summary>
            public string label;
            /// <summary>
            /// 底部标题颜色
            /// </summary>
            public string bottomColor;
        }
    }

    /// <summary>
    /// Tab button style; transparency is a float, 0.3 normal and 1 selected per the field note.
    /// </summary>
    public class TabMenuModel
    {
        /// <summary>
        /// 选中文字颜色
        /// </summary>
        public string activatedTextColor;

        /// <summary>
        /// 背景正常：0.3，选中：1
        /// </summary>
        public float transparency;

        /// <summary>
        /// 图标地址默认无
        /// </summary>
        public string icon;

        /// <summary>
        /// 行为Id（名称时区域名称）
        /// </summary>
        public string actionId;

        /// <summary>
        /// 默认文字颜色
        /// </summary>
        public string defaultTextColor;

        /// <summary>
        /// 业务ID（id时区域编码）
        /// </summary>
        public string id;

        /// <summary>
        /// Statistic action fired when the tab is chosen.
        /// </summary>
        public ActionModel action;

        /// <summary>
        /// 名称标题
        /// </summary>
        public string title;
    }

    /// <summary>
    /// Notice entry; visible false means it should not be shown.
    /// </summary>
    [Serializable]
    public class NoticesModel
    {
        /// <summary>
        /// 选中文字颜色
        /// </summary>
        public string activatedTextColor;
        /// <summary>
        /// 是否可见
        /// </summary>
        public bool visible;
        /// <summary>
        /// 图标地址
        /// </summary>
        public string icon;
        /// <summary>
        /// 行为动作
        /// </summary>
        public string actionId;
        /// <summary>
        /// 默认文字颜色
        /// </summary>
        public string defaultTextColor;
        /// <summary>
        /// 协议/榜单
        /// </summary>
        public string title;
        /// <summary>
        /// id
        /// </summary>
        public string id;
    }

    /// <summary>
    /// One content card in a component; name comes from ItemBean and exposure from Exposable.
    /// </summary>
    [Serializable]
    public class ComponentDataModel : ItemBean
    {
        /// <summary>
        /// Component数据title
        /// </summary>
        public string title;
        /// <summary>
        /// id
        /// </summary>
        public string id;
        /// <summary>
        /// 直播间ID
        /// </summary>
        public string pID;
        /// <summary>
        /// 发布时间
        /// </summary>
        public string publishTime;
        /// <summary>
        /// 视频时长
        /// </summary>
        public string duration;
        /// <summary>
        /// 内容的ID
        /// </summary>
        public string assetID;
        /// <summary>
        /// 演员
        /// </summary>
        public string actor;
        /// <summary>
        /// 显示的名称
        /// </summary>
        public DisplayNameModel displayName;
        /// <summary>
        /// 版权相关信息
        /// </summary>
        public CopyRightVoModel copyRightVo;
        /// <summary>
        /// 角标信息
        /// </summary>
        public string auth;
        /// <summary>
        /// 设置的节目类型
        /// </summary>
        public string programType;

        /// <summary>
        /// Second-generation programme type, kept next to programType.
        /// </summary>
        public string programTypeV2;
        /// <summary>
        /// 详情
        /// </summary>
        public string detail;
        /// <summary>
        /// 视频类型
        /// </summary>
        public string videoType;
        /// <summary>
        /// 评分
        /// </summary>
        public string score;
        /// <summary>
        /// 角标信息
        /// </summary>
        public SubTxtModel subTxt;
        /// <summary>
        /// 图片相关
        /// </summary>
        public PicsModel pics;
        /// <summary>
        /// h5图片相关
        /// </summary>
        public PicsModel h5pics;
        /// <summary>
        /// 禁止策略
        /// </summary>
        public ShieldStrategyModel shieldStrategy;
        /// <summary>
        /// 提示信息
        /// </summary>
        public TipModel tip;
        /// <summary>
        /// 下载提示信息
        /// </summary>
        public TipModel downloadTip;

        /// <summary>
        /// 策略等提示信息
        /// </summary>
        public StrategyTipMapModel strategyTipMap;
        /// <summary>
        /// 行为事件
        /// </summary>
        public ActionsModel actions;
        /// <summary>
        /// 行为类型-数据来源类型1（库内）、2（外链）、3（自定义弹框页）、4（跳业务）
        /// </summary>
        public int dataType;
        /// <summary>
        /// Component的类型
        /// </summary>
        public string screenType;
        /// <summary>
        /// 适配区域
        /// </summary>
        public List<string> fitArea;
        /// <summary>
        /// 新逻辑标识
        /// </summary>
        public bool branchMark;
        /// <summary>
        /// 额外数据
        /// </summary>
        public ExtraDataModel extraData;
        /// <summary>
        /// 位置标识
        /// </summary>
        public string position;
        /// <summary>
        /// 描述
        /// </summary>
        public string description;
        /// <summary>
        /// 开始时间
        /// </summary>
        public string startTime;
        /// <summary>
        /// 结束时间
        /// </summary>
        public string endTime;
    }

    /// <summary>
    /// 显示名称
    /// </summary>
    [Serializable]
    public class DisplayNameModel
    {
        /// <summary>
        /// 主标题
        /// </summary>
        public string first;
        /// <summary>
        /// 副标题
        /// </summary>
        public List<string> second;
    }

    /// <summary>
    /// 版权相关
    /// </summary>
    [Serializable]
    public class CopyRightVoModel
    {
        /// <summary>
        /// 终端
        /// </summary>
        public string terminal;
        /// <summary>
        /// 解决区域
        /// </summary>
        public string area;
        /// <summary>
        /// 开始时间
        /// </summary>
        public string beginDate;
        /// <summary>
        /// 结束时间
        /// </summary>
        public string endDate;
    }

    /// <summary>
    /// 角标
    /// </summary>
    [Serializable]
    public class SubTxtModel
    {
        /// <summary>
        /// 角标文字
        /// </summary>
        public string txt;
        /// <summary>
        /// Style key for the corner text.
        /// </summary>
        public string subTxtStyle;
    }

    /// <summary>
    /// 禁止策略
    /// </summary>
    [Serializable]
    public class ShieldStrategyModel
    {
        /// <summary>
        /// 允许弹幕
        /// </summary>
        public bool allowBarrage;
        /// <summary>
        /// 允许评论
        /// </summary>
        public bool allowComment;
        /// <summary>
        /// 允许红包
        /// </summary>
        public bool allowRedPacket;
        /// <summary>
        /// 允许分享
        /// </summary>
        public bool allowShare;
        /// <summary>
        /// 允许点赞
        /// </summary>
        public bool allowLike;
    }

    /// <summary>
    /// 信息提示
    /// </summary>
    [Serializable]
    public class TipModel
    {
        /// <summary>
        /// code
        /// </summary>
        public string code;

        /// <summary>
        /// 提示信息
        /// </summary>
        public string msg;

        /// <summary>
        /// Extra tip text besides msg.
        /// </summary>
        public string newTip;
    }

    /// <summary>
    /// 策略等提示信息
    /// </summary>
    [Serializable]
    public class StrategyTipMapModel
    {
        /// <summary>
        /// 操作提示
        /// </summary>
        public TipModel operate;
        /// <summary>
        /// 充值提示
        /// </summary>
        public TipModel charge;
    }

    /// <summary>
    /// 上报类型
    /// </summary>
    [Serializable]
    public class ReportingDataModel
    {
        /// <summary>
        /// 类型
        /// </summary>
        public string type;
        /// <summary>
        /// 详细信息
        /// </summary>
        public ReportingDataDetail detail;
        /// <summary>
        /// 上报类型详情
        /// </summary>
        public class ReportingDataDetail
        {
            /// <summary>
            /// 填充策略
            /// </summary>
            public string replaceStrategy;
            /// <summary>
            /// 内容池Id
            /// </summary>
            public string contentPoolId;
            /// <summary>
            /// 排序设置的时间单位
            /// </summary>
            public string replaceFrequencyUnit;
            /// <summary>
            /// 排序设置时间长度
            /// </summary>
            public string replaceFrequency;
            /// <summary>
            /// 内容池类型
            /// </summary>
            public string contentPoolType;
            /// <summary>
            /// 替换模式
            /// </summary>
            public string replaceModel;
        }
    }
}
