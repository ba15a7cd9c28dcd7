using System;

namespace WelvoZa
{
    /// <summary>
    /// 可选的一个清晰度
    /// </summary>
    [Serializable]
    public class MediaFileModel
    {
        /// <summary>
        /// 清晰度等级
        /// </summary>
        public int RateType;
    }
}
