/*
 * Quality-log record for a video detail page load, with load time, result, account, channel and
 * network fields. type is "11".
 */
using IxvoRa.Method;

namespace SolvaLin
{
    public sealed class VideoDetailPageLoadTimeEvent : AbstractStatisticEvent
    {
        public string ContentID;
        public string loadTime;
        public string result;
        public string account;
        public string clientID;
        public string channelID;
        public string localDns;
        public string tag;
        public string networkType;
        public string type = "11";
        /// <summary>
        /// Local creation time as formatted text; it is computed before the base constructor sets
        /// eventTs.
        /// </summary>
        public string timestamp = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
    }
}
