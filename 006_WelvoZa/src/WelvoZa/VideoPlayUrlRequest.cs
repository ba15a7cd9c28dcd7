/*
 * Builds the query for a play-address request. The constructor copies the content ID and the
 * device values, then, when a signing JSON string is given, parses it into an Encrypt object and
 * copies its timestamp, salt and sign.
 */
using System;
using Newtonsoft.Json;

namespace WelvoZa
{
    /// <summary>
    /// 播放地址请求参数; encryptParam 为平台层给出的签名 JSON(见 Encrypt)
    /// </summary>
    [Serializable]
    public class VideoPlayUrlRequest
    {
        public string ContId;

        public long Timestamp;

        public string Salt;

        public string Sign;

        /// <summary>
        /// These three format flags are strings defaulting to "true", not bools.
        /// </summary>
        public string Vr = "true";

        public string Xh265 = "true";

        public string h265 = "true";

        /// <summary>
        /// 请求的清晰度, 为空时由服务端选择
        /// </summary>
        public string RateType = "";

        public string networkType;

        public string Ua;

        public string systemVersion;

        public string deviceChip;

        public VideoPlayUrlRequest(string contId, string networkType, string ua, string systemVersion,
            string deviceChip, string encryptParam)
        {
            ContId = contId;
            this.networkType = networkType;
            Ua = ua;
            this.systemVersion = systemVersion;
            this.deviceChip = deviceChip;
            // On a null or empty string, or JSON that parses to null, Timestamp stays 0 and Salt
            // and Sign stay null.
            if (!string.IsNullOrEmpty(encryptParam))
            {
                Encrypt encrypt = JsonConvert.DeserializeObject<Encrypt>(encryptParam);
                if (encrypt != null)
                {
                    Timestamp = encrypt.timestamp;
                    Salt = encrypt.salt;
                    Sign = encrypt.sign;
                }
            }
        }
    }
}
