/*
 * Describes the get-favorites request and the reply models filled from JSON. The request extends
 * BaseRequest over its own type. Its platforms and PrdInfoIds fields are copied from the current
 * data setting at construction, and start and limit default to "0" and "100". The reply wraps a
 * result code, a count and a data block whose list of CollectHistoryModel entries holds each
 * favorite's ids, names, times, pictures and progress.
 */
using ZalteRia;
using IxvoRa.Class;
using System.Collections.Generic;
using static ZalteRia.ClassFactory;

namespace WelvoZa
{
    class GetUserFavoritesRequest : BaseRequest<GetUserFavoritesRequest>
    {
        /// <summary>
        /// 指定用户查看，不能与登录用户一致
        /// </summary>
        public string otherUserId { get; set; }
        public string deviceName { get; set; }
        /// <summary>
        /// 频道收藏-001，节目单收藏-003
        /// </summary>
        public string type = "1";//目前调用此接口应该为频道收藏
        public string Platform { get; set; }
        public string PlatformIds { get; set; }
        public string start = "0";
        public string limit = "100";
        /// <summary>
        /// This is the raw platform setting string, unlike the split array the delete request
        /// builds from the same value.
        /// </summary>
        public string platforms = Singleton<ZalteRia.ClassFactory>.Instance.dataSetting.CurrentDataSetting().UIC_PLATFORM;

        /// <summary>
        /// Read from the current data setting's PACKID when each request object is created, so
        /// later changes to the setting do not affect existing requests.
        /// </summary>
        public string PrdInfoIds =
            Singleton<ClassFactory>.Instance.dataSetting.CurrentDataSetting().PACKID;
        /// <summary>
        /// 是否已浏览 Y N  默认 Y      用于历史记录标识是否查看
        /// </summary>
        public string All { get; set; }
    }

    public class GetUserFavoriteModel
    {
        public string ResultCode;
        public string ResultDesc;
        public int Count;
        public GetUserFavoriteDataModel data;
    }

    /// <summary>
    /// The JSON key "collections" is mapped onto PlayHistoryList by the JsonProperty attribute, so
    /// renaming the field does not change the wire name.
    /// </summary>
    public class GetUserFavoriteDataModel
    {
        public int count;
        /// <summary>
        /// 收藏列表
        /// </summary>
        [Newtonsoft.Json.JsonProperty("collections")]
        public List<CollectHistoryModel> PlayHistoryList;
    }

    public class CollectHistoryModel
    {
        /// <summary>
        /// 此字段用于删除历史
        /// </summary>
        public string favoriteid;
        public string contentId;
        /// <summary>
        /// Here mId is deserialized as a number, while the request classes in this namespace send
        /// MId as a string.
        /// </summary>
        public long mId;
        public long userId;
        public string contName;
        public string platform;
        public int totalTime;
        public string createTime;
        public int currTime;
        public string type;
        public string source;
        public string introduction;
        public string dramaState;
        public string programNum;
        public string programType;
        public string lowResolutionH;
        public string lowResolutionV;
        public string highResolutionH;
        public string highResolutionV;
        public string episode;
        public string updateTime;
        public PicsModel h5pics;
        public string videoType;
        public int from;
        public string sourceType;
        public string area;
        public bool isShortVideo;
        public string watchSpeedOfProgress;
        public string mgdbId;
    }
}
