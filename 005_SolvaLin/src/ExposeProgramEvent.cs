/*
 * Exposure event for one recommended program. params holds its position, id, name, page, link and
 * push text, plus an open-ended extra map of object values.
 */
using System.Collections.Generic;

namespace SolvaLin
{
    public sealed class ExposeProgramEvent : AbstractStatisticEvent
    {
        public sealed class EventParams
        {
            public string location;         // 推荐节目放在哪个位置
            public string index;            // 推荐的节目在推荐图的下标
            public string programId;        // 推荐的节目ID
            public string programName;      // 推荐的节目的名称
            public string pageName;         // 当前页面的名称
            public string url;              // 跳转推荐栏时所携带的URL
            public string urlTitle;         // 跳转推荐URL的标题
            public string content;          // 推送语
            /// <summary>
            /// Values are object rather than string, so nested or numeric data can go here.
            /// </summary>
            public Dictionary<string, object> extra;
        }

        public EventParams @params;
        public string type = "EXPOSE_PROGRAM_DATA";     // 节目曝光数据
    }
}
