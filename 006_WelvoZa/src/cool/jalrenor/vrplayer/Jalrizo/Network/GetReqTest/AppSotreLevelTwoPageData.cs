using System;
using LitJson;
//应用-可根据子类型分页获取应用
//应用市场二级目录数据
namespace cool.jalrenor.vrplayer.Jalrizo.Network.GetReqTest
{
    /// <summary>
    /// serialNum gives the display order. subtypeId is numeric here, while the page-list request
    /// sends subType as a string.
    /// </summary>
    [System.Serializable]
    public class AppSotreLevelTwoPageData
    {
        /// <summary>
        /// 序列号：排序
        /// </summary>
        public int serialNum;
        /// <summary>
        /// 分类（一级类型）的名称
        /// </summary>
        public string name;
        /// <summary>
        /// 二级类型
        /// </summary>
        public int subtypeId;
        /// <summary>
        /// 是否需要半透明背景
        /// </summary>
        public bool needBg;
    }
}
