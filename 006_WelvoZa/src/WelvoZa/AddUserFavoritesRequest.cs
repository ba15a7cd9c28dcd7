/*
 * Holds the fields of a request that adds an item to the user's favorites. ContentId, MId and
 * Platform are internal but carry JsonProperty, so Newtonsoft.Json serializes them together with
 * the public fields. Callers must go through one of the two public constructors, because the
 * parameterless one is private.
 */
using ZalteRia;
using IxvoRa.Class;
using Newtonsoft.Json;

namespace WelvoZa
{
    public class AddUserFavoritesRequest
    {
        [Newtonsoft.Json.JsonProperty]
        internal string ContentId;
        [Newtonsoft.Json.JsonProperty]
        internal string MId;
        [Newtonsoft.Json.JsonProperty]
        internal string Platform = Singleton<ClassFactory>.Instance.dataSetting.CurrentDataSetting().UIC_PLATFORM;
        /// <summary>
        /// 收藏类型，1-频道  3 - 节目单 5-活动页节目单
        /// </summary>
        public string Type = "1";
        public string Source = "VR";
        public string NodeId;
        public string UrlPath;
        public string ChannelType;
        public string HwId;
        public string ContName;
        public string Udid;
        public string FilmType;
        public string FilmScore;
        public string PosterUrl;
        public string ReleaseDate;
        public string TotalTime;//影片总长
        public string Path;
        public string BlogId;
        public string WeChatId;
        //点播加入影片ID
        public string mgdbId;
        private AddUserFavoritesRequest()
        {
        }
        public AddUserFavoritesRequest(string contentId, string mId)
        {
            ContentId = contentId;
            MId = mId;
        }
        /// <summary>
        /// Same as the two-argument form, but it also sets mgdbId; the other public fields stay
        /// null unless assigned afterwards.
        /// </summary>
        public AddUserFavoritesRequest(string contentId, string mId, string mgdbId)
        {
            ContentId = contentId;
            MId = mId;
            this.mgdbId = mgdbId;
        }
    }
}
