using System;

namespace WelvoZa
{
    /// <summary>
    /// Preinstall announcement for one app; deviceName can name several models in one string.
    /// </summary>
    [Serializable]
    public class AppStorePreassembleModel
    {
        /// <summary>
        /// 更新公告Id
        /// </summary>
        public int id;
        /// <summary>
        /// 上架的应用名称
        /// </summary>
        public string appName;
        /// <summary>
        /// 上架的应用packagename
        /// </summary>
        public string packageName;
        /// <summary>
        /// 选择上架的机型，可以同时上架多个机型
        /// </summary>
        public string deviceName;
    }
}
