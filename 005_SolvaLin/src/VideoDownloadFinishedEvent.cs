/*
 * Download-finished event with fixed type code 14, describing the size, timing, cache file,
 * download URL and CDN address of a finished video download.
 */
namespace SolvaLin
{
    public sealed class VideoDownloadFinishedEvent : AbstractStatisticEvent
    {
        public string type = "14";
        /// <summary>
        /// Captured when the object is built, in local time on a 24-hour clock, so it reflects
        /// construction time rather than send time.
        /// </summary>
        public string timestamp = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        public string size;
        public string downloadTime;
        public string ContentID;
        public string account;
        public string networkType;
        public string downloadSession;
        public string playTime;
        public string rateType;
        public string result;
        public string cacheFileName;
        public string cacheFileSize;
        public string downloadUrl;
        public string cdnIp;
        public string channelID;
        public string localDns;
        public string promotionId;
        public string clientID;
    }
}
