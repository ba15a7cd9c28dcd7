/*
 * Holds the signature fields from the native encryption call, so they can be serialized together
 * for the play-URL request.
 */
using System;

namespace WelvoZa
{
    /// <summary>
    /// 播放地址请求的签名参数(原生加密接口返回的 sign、salt、timestamp), 以 JSON 在平台层与请求之间传递
    /// </summary>
    [Serializable]
    public class Encrypt
    {
        public string sign;

        public string salt;

        public long timestamp;

        public Encrypt(string sign, string salt, long timestamp)
        {
            this.sign = sign;
            this.salt = salt;
            this.timestamp = timestamp;
        }
    }
}
