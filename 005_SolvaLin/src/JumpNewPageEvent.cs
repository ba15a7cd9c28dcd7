/*
 * Event for jumping to a new inner page. params holds the triggering button's location, page,
 * index, program and the requested URL. Extra string pairs sit at the top level.
 */
using System.Collections.Generic;

namespace SolvaLin
{
    public sealed class JumpNewPageEvent : AbstractStatisticEvent
    {
        public sealed class EventParams
        {
            public string location;         // 触发跳转新页面的按键位置
            public string pageId;           // 用户点击的按键所属的页面Id
            public string pageName;         // 用户点击的推荐图所属的页面名称
            public string index;            // 指点击按键的下标位置，从1开始
            public string programId;        // 触发按键时所在的节目Id
            public string programName;      // 触发按键时所在的节目名称
            public string url;              // 新页面请求的URL
        }

        public EventParams @params;
        /// <summary>
        /// String-only map next to params; callers may leave it null.
        /// </summary>
        public Dictionary<string, string> extra;
        public string type = "JUMP_INNER_NEW_PAGE";     // 跳转新页面
    }
}
