using ZalteRia;

namespace WelvoZa
{
    /// <summary>
    /// Send body for a comment; numeric settings such as textsize and type go as strings.
    /// </summary>
    public class SendBarrageRequest : BaseRequest<SendBarrageRequest>
    {
        /// <summary>
        /// 用户uid
        /// </summary>
        public string uid;
        /// <summary>
        /// 视频的合集ID，VRS视频详情页集合ID
        /// </summary>
        public string cid;
        /// <summary>
        /// 视频的播放ID
        /// </summary>
        public string numid;
        /// <summary>
        /// 评论内容，最大500字符
        /// </summary>
        public string msg;
        /// <summary>
        /// 视频的播放时间，为播放器time值，单位s
        /// </summary>
        public string playtime;
        /// <summary>
        /// 文字大小 0小 1正常 2大
        /// </summary>
        public string textsize;
        /// <summary>
        /// 文字颜色
        /// </summary>
        public string textcolor;
        /// <summary>
        /// 弹幕弹窗样式 0上滚 1下滚 2滚动 3顶悬 4底悬
        /// </summary>
        public string type;
        /// <summary>
        /// 是否需要检查账号 1需要 0不需要
        /// </summary>
        public string checkplat;
        /// <summary>
        /// 穿戴专用
        /// </summary>
        public string platid = "070";
        /// <summary>
        /// 只做日志查询使用
        /// </summary>
        public int vipLevel;
        /// <summary>
        /// Optional display window and start/end coordinates, mirrored in SearchBarrageItem.
        /// </summary>
        public string CStart;
        public string CEnd;
        public double SPointX;
        public double SPointY;
        public double EPointX;
        public double EPointY;
    }

    /// <summary>
    /// 发弹幕Reply
    /// </summary>
    public class BarrageMode : BaseResponseEntity<BarrageMode>
    {
        /// <summary>
        /// 发送弹幕返回ID
        /// </summary>
        public string muid;
        /// <summary>
        /// > 0只能发简体汉字，6为允许发送繁体；1：intercepted ;2:not intercepted
        /// </summary>
        public int MessageCheckStatus;
    }
}
