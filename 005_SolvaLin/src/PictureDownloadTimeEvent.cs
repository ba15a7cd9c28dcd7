/*
 * Quality-log record for a picture download, with load time, size, result, source and network
 * details all stored as strings. type is "19".
 */
using IxvoRa.Method;

namespace SolvaLin
{
    public sealed class PictureDownloadTimeEvent : AbstractStatisticEvent
    {
        public string loadTime;
        public string picID;
        public string size;
        public string result;
        public string programeUrl;
        public string picIP;
        public string account;
        public string networkType;
        public string localDns;
        public string type = "19";
        /// <summary>
        /// Local creation time as formatted text; it is computed before the base constructor sets
        /// eventTs.
        /// </summary>
        public string timestamp = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
    }
}
