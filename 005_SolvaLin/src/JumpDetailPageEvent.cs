/*
 * Event for jumping to a detail page. params holds the source location, page, 1-based position and
 * program, plus an object-valued extra map. A separate string map, also named extra, sits at the
 * top level.
 */
using System.Collections.Generic;

namespace SolvaLin
{
    public sealed class JumpDetailPageEvent : AbstractStatisticEvent
    {
        public sealed class EventParams
        {
            public string location;         // 用户在哪个位置触发跳转到详情页
            public string pageId;           // 用户点击的推荐图所属的页面Id
            public string pageName;         // 用户点击的推荐图所属的页面名称
            public string index;            // 用户点击的推荐图的位置
            public string programId;        // 点击的节目Id
            public string programName;      // 点击的节目名称
            public Dictionary<string, object> extra;
        }

        public EventParams @params;
        /// <summary>
        /// This top-level map is a different member from params.extra, so the same key can appear
        /// in both with different values.
        /// </summary>
        public Dictionary<string, string> extra;
        public string type = "JUMP_DETAIL_PAGE";       // 跳转详情页
    }
}
