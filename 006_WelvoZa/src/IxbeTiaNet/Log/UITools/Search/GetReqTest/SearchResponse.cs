/*
 * Serializable search result: display-type tabs, highlight words, paging counts and the matched
 * content entries. Each display type is a name, type and value string.
 */
using System;
using System.Collections.Generic;

namespace IxbeTiaNet.Log.UITools.Search.GetReqTest
{
    [Serializable]
    public class SearchResponse
    {
        public List<ContDisplayType> contDisplayTypeList;

        public List<string> highLightList;

        /// <summary>
        /// Nullable, so a missing value stays null rather than becoming zero.
        /// </summary>
        public int? isRecommend;

        public string recoveryResult;

        public int? recoveryType;

        public string sid;
        /// <summary>
        /// 总页数
        /// </summary>
        public int totalPage;
        /// <summary>
        /// 当前页
        /// </summary>
        public int currentPage;
        /// <summary>
        /// 总数
        /// </summary>
        public int totalCount;

        public List<PortalContentInfo> contentInfoList;
    }

    [Serializable]
    public class ContDisplayType
    {
        public string name;

        public string type;

        public string value;
    }
}
