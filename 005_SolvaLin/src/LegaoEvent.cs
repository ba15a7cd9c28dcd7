using System.Collections.Generic;

namespace SolvaLin
{
    /// <summary>
    /// Built from JSON by BraraTixManager.Legao. It is the only event class that is not sealed, and
    /// it has no default type.
    /// </summary>
    public class LegaoEvent : AbstractStatisticEvent
    {
        public sealed class EventParams
        {
            public string location;         // 触发按键时所在的页面位置
            public string contentID;        // 视频内容Id
            public string programId;        // 触发按键时所在的节目Id
            public string programName;      // 触发按键时所在的节目名称
            /// <summary>
            /// The default of -1 marks a missing index. Legao adds 1 only to values that are 0 or
            /// above.
            /// </summary>
            public int    index = -1;       // 指点击按键的下标位置，从1开始
            public string pageId;           // 用户点击的按键所属的页面Id
            public string pageName;         // 用户点击的推荐图所属的页面名称
            public string url;              // 跳转页面的URL
            public string urlTitle;         // 跳转推荐URL的标题
            public string mgdbId;           // 用户点击的节目MgdbId
            public string isAutoPlay;       // 退出页面后自动播放下一个视频
            public Dictionary<string, object> extra;
        }

        /// <summary>
        /// Comes only from the incoming JSON. A missing type is sent as null.
        /// </summary>
        public string type;
        public EventParams @params;
        public Dictionary<string, string> extra;
    }
}
