using ZalteRia;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace WelvoZa
{
    /// <summary>
    /// Query for on-screen comments of a video; platid defaults to the wearable-device code "070".
    /// </summary>
    public class SearchBarrageRequest : BaseRequest<SearchBarrageRequest>
    {
        /// <summary>
        /// 发弹幕时返回的msgid
        /// </summary>
        public string uid;
        /// <summary>
        /// 4K视频的合集ID
        /// </summary>
        public string cid;
        /// <summary>
        /// 视频的ID，如视频动态列表中的content_id
        /// </summary>
        public string numid;
        /// <summary>
        /// 开始时间 （根据touid，查询指定时间的弹幕信息，flag为0时使用，不能为空）
        /// </summary>
        public string starttime;
        /// <summary>
        /// 结束时间 （根据touid，查询指定时间的弹幕信息，flag为0时使用，不能为空）
        /// </summary>
        public string endtime;
        /// <summary>
        /// 穿戴专用
        /// </summary>
        public string platid = "070";
        /// <summary>
        /// 播放器类型
        /// </summary>
        public string playertype;
        /// <summary>
        /// 排序方式
        /// </summary>
        public int sorttype;
    }

    /// <summary>
    /// Search reply; the JSON key "result" maps onto SearchBarrageItems.
    /// </summary>
    public class SearchBarrageMode : BaseResponseEntity<SearchBarrageMode>
    {
        /// <summary>
        /// 弹幕列表
        /// </summary>
        [Newtonsoft.Json.JsonProperty("result")]
        public List<SearchBarrageItem> SearchBarrageItems;
        /// <summary>
        /// 每条弹幕由“,”取真,假
        /// </summary>
        public string sensitivity;
        /// <summary>
        /// Server timestamp of the reply.
        /// </summary>
        public int ts;
    }

    /// <summary>
    /// One on-screen comment; ts is a formatted text time while playtime is the second in the
    /// video.
    /// </summary>
    public class SearchBarrageItem
    {
        /// <summary>
        /// 用户uid
        /// </summary>
        public string uid;
        /// <summary>
        /// 视频的播放ID即content_id
        /// </summary>
        public string numid;
        /// <summary>
        /// 弹幕内容
        /// </summary>
        public string msg;
        /// <summary>
        /// 视频话题，在视频的第几秒
        /// </summary>
        public int playtime;
        /// <summary>
        /// 发布时间，YYYY-MM-DD HH:mi:ss
        /// </summary>
        public string ts;
        /// <summary>
        /// Extra display and position data; S and E points are start and end coordinates sent with
        /// the comment.
        /// </summary>
        public int vipLevel;
        public string commentId;
        public long praiseCount;
        public string CStart;
        public string CEnd;
        public double SPointX;
        public double SPointY;
        public double EPointX;
        public double EPointY;
        public string ret;
    }
}
