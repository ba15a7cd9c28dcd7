/*
 * Event for clicking a video download, with the content id, click location and list position held
 * in params.
 */
using IxvoRa.Method;

namespace SolvaLin
{
    public sealed class VideoDownloadClickEvent : AbstractStatisticEvent
    {
        public sealed class EventParams
        {
            public string contentID;        // 视频内容Id
            public string location;         // 用户在哪个位置点击下载视频
            public string index;            // 正在播放页面当前播放的节目所在列表中的位置
        }

        public EventParams @params;
        public string type = "INTERACTION_DOWNLOAD";
        /// <summary>
        /// Uses the same millisecond source as eventTs, but this field initializer runs before the
        /// base constructor, so the two values can differ slightly.
        /// </summary>
        public string timestamp = MethodUtils.GetTimeStampMiliseconds().ToString();
    }
}
