using System;

namespace WelvoZa
{
    /// <summary>
    /// 一个清晰度的播放地址
    /// </summary>
    [Serializable]
    public class UrlInfoModel
    {
        /// <summary>
        /// 播放地址
        /// </summary>
        public string Url;

        /// <summary>
        /// 地址类型: normal 正片, trial 试看
        /// </summary>
        public string UrlType;

        /// <summary>
        /// 清晰度等级
        /// </summary>
        public int RateType;

        /// <summary>
        /// 码率
        /// </summary>
        public string CodeRate;

        /// <summary>
        /// 文件大小
        /// </summary>
        public string MediaSize;

        /// <summary>
        /// 试看时长(秒)
        /// </summary>
        public string TrySeeDuration;
    }
}
