using System;
using System.Collections.Generic;

namespace WelvoZa
{
    /// <summary>
    /// One app category with its sub-type codes and the action used when it is opened.
    /// </summary>
    [Serializable]
    public class AppStoreGetTypeListModel
    {
        /// <summary>
        /// 应用分类code AR_APPLIACATION、VR_APPLIACATION、OTT_APPLIACATION 平台暂时只有三个分类
        /// </summary>
        public string type;
        /// <summary>
        /// 分类名称
        /// </summary>
        public string name;
        /// <summary>
        /// 子应用分类code 第一版（MVP版）的内容,下个版本是货架数据
        /// </summary>
        public List<string> subTypes;

        /// <summary>
        /// Statistic action attached to the category entry.
        /// </summary>
        public ActionModel action;
    }
}
