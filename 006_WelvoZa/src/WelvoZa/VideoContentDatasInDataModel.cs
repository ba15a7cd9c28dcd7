using System;

namespace WelvoZa
{
    /// <summary>
    /// 内容详情中的一集
    /// </summary>
    [Serializable]
    public class VideoContentDatasInDataModel
    {
        /// <summary>
        /// 节目ID
        /// </summary>
        public string PID;

        /// <summary>
        /// 名称
        /// </summary>
        public string Name;

        /// <summary>
        /// 集数(从 1 开始)
        /// </summary>
        public int index;

        /// <summary>
        /// 时长
        /// </summary>
        public string Duration;

        /// <summary>
        /// 海报
        /// </summary>
        public PicsModel Pics;
    }
}
