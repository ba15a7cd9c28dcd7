/*
 * Carries a page of play history read from JSON, adding a record total and the list of records to
 * the standard response fields.
 */
using System.Collections.Generic;

namespace WelvoZa
{
    /// <summary>
    /// 播放历史列表的返回体：count 为记录总数，PHList 为本页记录
    /// </summary>
    public class PlayHistoryResponseModel : StandardResponse
    {
        public int count;

        /// <summary>
        /// The JSON key stays "PHList" whatever this field is called, so renaming the field leaves
        /// the wire format unchanged.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("PHList")]
        public List<PlayHistoryModel> PlayHistoryList;
    }

    /// <summary>
    /// 一条播放历史。按 mId（节目）记录，contId 为最后观看的那一集；currTime/totalTime 单位为秒
    /// </summary>
    public class PlayHistoryModel
    {
        public string contId;
        public long mId;
        public string mgdbId;
        public string contName;
        public int currTime;
        public int totalTime;
        public string createTime;
        public string updateTime;
        public string programType;
        public string sourceType;
        public string episode;
        public string lowResolutionH;
        public string lowResolutionV;
        public PicsModel h5pics;
    }
}
