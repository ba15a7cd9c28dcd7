/*
 * Paging parameters for the play-history query, plus the platform and product package id read from
 * the current data setting when the request is built.
 */
using ZalteRia;
using IxvoRa.Class;

namespace WelvoZa
{
    /// <summary>
    /// 分页查询播放历史：start 为偏移，limit 为条数
    /// </summary>
    class GetPlayHistoryRequest : BaseRequest<GetPlayHistoryRequest>
    {
        /// <summary>
        /// The constructor always overwrites these defaults.
        /// </summary>
        public string start = "0";
        public string limit = "10";
        public string platform = Singleton<ClassFactory>.Instance.dataSetting.CurrentDataSetting().UIC_PLATFORM;
        public string prdInfoIds = Singleton<ClassFactory>.Instance.dataSetting.CurrentDataSetting().PACKID;

        public GetPlayHistoryRequest(string start, string limit)
        {
            this.start = start;
            this.limit = limit;
        }
    }
}
