/*
 * Request body that adds one play-history record. The constructor fills the ids and the current
 * time and turns the source enum into the sourceType string. platform is read from the current
 * data setting when the object is created.
 */
using ZalteRia;
using IxvoRa.Class;

namespace WelvoZa
{
    /// <summary>
    /// 上报一条播放历史（add-user-play-history 的请求体）。sourceType 按节目来源写成
    /// ONDEMAND / LIVEBRIADCAST / LIVEMATCH，与历史列表里返回的 sourceType 一致。
    /// </summary>
    public class AddPlayHistoryRequest
    {
        public string platform = Singleton<ClassFactory>.Instance.dataSetting.CurrentDataSetting().UIC_PLATFORM;
        public string sourceType;
        public string contId;
        public string contName;
        public string mId;
        public string cMid;
        public string mgdbId;
        public string currTime;
        public string totalTime;
        public int episode;

        public AddPlayHistoryRequest(string contId, string mgdbId, string mId, string currTime, MGVideoSourceType videoSourceType)
        {
            this.contId = contId;
            this.mgdbId = mgdbId;
            this.mId = mId;
            this.currTime = currTime;
            // Live_Briadcast and Live_Match get their own strings; Ondemand and any other value
            // give ONDEMAND. contName, cMid, totalTime and episode are not set here and stay null
            // or 0 unless the caller fills them.
            switch (videoSourceType)
            {
                case MGVideoSourceType.Live_Briadcast:
                    sourceType = "LIVEBRIADCAST";
                    break;
                case MGVideoSourceType.Live_Match:
                    sourceType = "LIVEMATCH";
                    break;
                default:
                    sourceType = "ONDEMAND";
                    break;
            }
        }
    }
}
