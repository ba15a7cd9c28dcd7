using System.Collections.Generic;
using System;

namespace WelvoZa
{
    /// <summary>
    /// 按钮行为
    /// </summary>
    [Serializable]
    public class ActionsModel
    {
        /// <summary>
        /// 业务维度的行为统计，跳转压屏页等走业务跳转业打该字段
        /// </summary>
        public ActionModel defaultAction;
        /// <summary>
        /// 环境维度的行为统计，外链类数据上报业务类型是落地页，产品自定义业务类型为CRBT
        /// </summary>
        public ActionModel CRBTAction;
        /// <summary>
        /// 环境维度的行为统计，外链类数据上报业务类型是落地页，产品自定义业务类型为CRBTV2
        /// </summary>
        public ActionModel CRBTActionV2;
        /// <summary>
        /// 适配区域
        /// </summary>
        public List<string> fitArea;
    }

    /// <summary>
    /// 行为统计
    /// </summary>
    [Serializable]
    public class ActionModel
    {
        /// <summary>
        /// 行为类型
        /// </summary>
        public string type { get; set; }
        /// <summary>
        /// 类型名称
        /// </summary>
        public string name { get; set; }
        /// <summary>
        /// 事件开始时间
        /// </summary>
        public string eventTs { get; set; }
        /// <summary>
        /// 事件结束时间
        /// </summary>
        public string timeStamp { get; set; }
        /// <summary>
        /// 模块参数内容
        /// </summary>
        public ActionParamModel @params { get; set; }
    }

    /// <summary>
    /// 事件模块
    /// </summary>
    [Serializable]
    public class ActionParamModel
    {
        /// <summary>
        /// 组件ID
        /// </summary>
        public string frameID { get; set; }
        /// <summary>
        /// 页面ID
        /// </summary>
        public string pageID { get; set; }
        /// <summary>
        /// 内容ID
        /// </summary>
        public string contentID { get; set; }
        /// <summary>
        /// 链接
        /// </summary>
        public string url { get; set; }
        /// <summary>
        /// 位置
        /// </summary>
        public string location { get; set; }
        /// <summary>
        /// 适配区域
        /// </summary>
        public List<string> fitArea { get; set; }
        /// <summary>
        /// 节目类型V1
        /// </summary>
        public string programType { get; set; }
        /// <summary>
        /// 节目类型v2
        /// </summary>
        public string programTypeV2 { get; set; }
        /// <summary>
        /// 带出业务类型
        /// </summary>
        public ReportingDataModel reportingData { get; set; }
        /// <summary>
        /// 详情页id
        /// </summary>
        public string detailPageID { get; set; }
        /// <summary>
        /// 详情页类型
        /// </summary>
        public int detailPageType { get; set; }
        /// <summary>
        /// 额外数据
        /// </summary>
        public Dictionary<string, object> extra { get; set; }
        /// <summary>
        /// 换肤日志(带出编辑信息)
        /// </summary>
        public string type;
        /// <summary>
        /// 编辑名称
        /// </summary>
        public string name;
        /// <summary>
        /// 位置
        /// </summary>
        public int index;
        /// <summary>
        /// 专辑ID
        /// </summary>
        public string albumID;
        /// <summary>
        /// 页面名称
        /// </summary>
        public string pageName;
        /// <summary>
        /// 节目单ID
        /// </summary>
        public string programId;
        /// <summary>
        /// 节目单名称
        /// </summary>
        public string programName;

        public string path;

        /// <summary>
        /// params
        /// </summary>
        public ActionParamModel Params;
    }

    /// <summary>
    /// Only paramValue is mapped from the reply.
    /// </summary>
    public class GetSubscriptsDataModel
    {
        public string paramValue;
    }
}
