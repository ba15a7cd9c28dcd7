using System.Collections.Generic;
using System;
using ZalteRia;
using Newtonsoft.Json.Linq;

namespace WelvoZa
{
    /// <summary>
    /// 页面数据
    /// </summary>
    [Serializable]
    public class PageModel : Exposable
    {
        /// <summary>
        /// 页面名称
        /// </summary>
        public string pageName;

        /// <summary>
        /// 页面
        /// </summary>
        public string id { get; set; }

        /// <summary>
        /// 页面名
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// 页面标题
        /// </summary>
        public string title { get; set; }

        /// <summary>
        /// 页面数据来源新老分支 0 旧 1新
        /// </summary>
        public string branchMark { get; set; }
        /// <summary>
        /// 是否是弹窗的嵌入页面：0否 1是
        /// </summary>
        public string isEmbedPopupPage { get; set; }

        /// <summary>
        /// 组件数据
        /// </summary>
        public List<GroupModel> groups { get; set; }
        /// <summary>
        /// 2021，v9新版本组件数据
        /// </summary>
        public List<GroupModel> data { get; set; }

        /// <summary>
        /// 当前部署区域
        /// </summary>
        public List<string> fitArea { get; set; }

        /// <summary>
        /// Share flag kept as text, like branchMark.
        /// </summary>
        public string isShared { get; set; }
        /// <summary>
        /// 平台
        /// </summary>
        public List<string> platformId { get; set; }
        /// <summary>
        /// ios对应的版本
        /// </summary>
        public MGVersionModel iosVersion { get; set; }
        /// <summary>
        /// android对应的版本
        /// </summary>
        public MGVersionModel androidVersion { get; set; }
        /// <summary>
        /// ipad对应的版本
        /// </summary>
        public MGVersionModel ipadVersion { get; set; }
        /// <summary>
        /// vr对应的版本
        /// </summary>
        public MGVersionModel vrVersion { get; set; }
        /// <summary>
        /// 背景颜色
        /// </summary>
        public string backgroundColor { get; set; }
        /// <summary>
        /// 透明度
        /// </summary>
        public string transparency { get; set; }
        /// <summary>
        /// 额外数据
        /// </summary>
        public Dictionary<string, object> extraData { get; set; }
        /// <summary>
        /// 刷新设置字体颜色
        /// </summary>
        public string refreshColor { get; set; }
        /// <summary>
        /// 回到首页背景色
        /// </summary>
        public string backToTop { get; set; }
        /// <summary>
        /// 基线开关
        /// </summary>
        public BaselineModel baseline { get; set; }
        /// <summary>
        /// 节目单刷新时间
        /// </summary>
        public string refreshTime { get; set; }

        /// <summary>
        /// 数据来源
        /// </summary>
        public CacheTraceVOModel cacheTraceVO { get; set; }
    }
}
