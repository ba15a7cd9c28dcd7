using System;

namespace WelvoZa
{
    /// <summary>
    /// 演员
    /// </summary>
    [Serializable]
    public class ActorModel
    {
        /// <summary>
        /// 演员名
        /// </summary>
        public string Name;

        /// <summary>
        /// 头像
        /// </summary>
        public string Img;
    }
}
