/*
 * Reports the native WebP decoder and encoder versions as major.minor.revision strings by
 * unpacking the integer each native call returns.
 */
using WebP.Extern;

namespace WebP
{
    /// <summary>
    /// 库信息
    /// </summary>
    public class Info
    {
        /// <summary>
        /// 获取解码器（Decoder）库的版本
        /// </summary>
        public static string GetDecoderVersion()
        {
            int version = NativeBindings.WebPGetDecoderVersion();
            // One byte per part: revision in the low byte, minor in the next, major in the third.
            // For example, 0x010203 gives 1.2.3.
            uint revision = (uint) version % 256;
            uint minor = ((uint) version >> 8) % 256;
            uint major = ((uint) version >> 16) % 256;
            return $"{major}.{minor}.{revision}";
        }

        /// <summary>
        /// 获取编码器（Encoder）库的版本
        /// </summary>
        public static string GetEncoderVersion()
        {
            int version = NativeBindings.WebPGetEncoderVersion();
            uint revision = (uint) version % 256;
            uint minor = ((uint) version >> 8) % 256;
            uint major = ((uint) version >> 16) % 256;
            return $"{major}.{minor}.{revision}";
        }
    }
}
