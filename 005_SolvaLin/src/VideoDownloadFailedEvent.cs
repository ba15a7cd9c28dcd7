/*
 * Event for a failed video download. params holds the content, position, failure reason, space
 * figures, resume offset, CDN details and download session.
 */
using IxvoRa.Method;

namespace SolvaLin
{
    public sealed class VideoDownloadFailedEvent : AbstractStatisticEvent
    {
        public sealed class EventParams
        {
            public string ContentID;                    // 视频内容IDS
            public string location;                     // 用户在哪个位置点击下载视频按钮
            public string index;                        // 用户在播放列表中的位置
            public string reason;                       // 下载失败的原因
            /// <summary>
            /// The space and offset values are byte counts stored as strings, so any arithmetic
            /// needs parsing first.
            /// </summary>
            public string requiredspaceinbytes;         // 视频所需的空间大小
            public string butfreespaceinbytes;          // 剩余空间
            public string breakpointinbytes;            // 断点下载位置
            public string cdnIp;                        // CDN的IP
            public string cdnId;                        // CDN的标识Id
            public string downloadSession;              // 下载会话的标识Id
        }

        public EventParams @params;
        public string type = "INTERACTION_DOWNLOAD_FAIL";
        /// <summary>
        /// Formatted local time taken at construction, unlike the millisecond timestamp in
        /// VideoDownloadClickEvent.
        /// </summary>
        public string timestamp = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
    }
}
