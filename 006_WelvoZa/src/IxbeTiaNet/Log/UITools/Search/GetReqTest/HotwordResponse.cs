using System;
using System.Collections.Generic;

namespace IxbeTiaNet.Log.UITools.Search.GetReqTest
{
    /// <summary>
    /// 热点词
    /// </summary>
    [Serializable]
    public class HotwordResponse
    {
        /// <summary>
        /// 默认搜索词
        /// </summary>
        public string defaultWord;
        
        /// <summary>
        /// 热搜词列表
        /// </summary>
        public List<HotwordType> hotwords;
    }

    /// <summary>
    /// 热搜类型
    /// </summary>
    [Serializable]
    public class HotwordType
    {
        /// <summary>
        /// 热搜词类型: #1 红色热门  #2 橙色#3  黄色#4  蓝色#5  淡蓝色
        /// </summary>
        public string type;

        public string smallPic;
        
        public string bigPic;

        /// <summary>
        /// 热搜词列表
        /// </summary>
        public List<Hotword> hotwordList;
    }

    /// <summary>
    /// 热搜词列表
    /// </summary>
    [Serializable]
    public class Hotword
    {
        /// <summary>
        /// 热搜词的名次:排位
        /// </summary>
        public int rank;
        /// <summary>
        /// 热搜词的变化
        /// </summary>
        public int rankChange;
        
        public string tip;

        public string word;

        public string url;//连接
    }
}
