using System;

namespace WelvoZa
{
    /// <summary>
    /// 内容详情接口(program/v2/cont/content-info)的 body
    /// </summary>
    [Serializable]
    public class VideoContentReponse
    {
        /// <summary>
        /// 内容详情
        /// </summary>
        [Newtonsoft.Json.JsonProperty("data")]
        public VideoDetailModel VideoContontData;
    }
}
