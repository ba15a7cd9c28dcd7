namespace WelvoZa
{
    /// <summary>
    /// Minimal app entry recommended during playback; appId and packageId may be null.
    /// </summary>
    public class AppStoreGetAppRecommendOnPlayingModel
    {
        /// <summary>
        /// 应用ID
        /// </summary>
        public int? appId;
        /// <summary>
        /// 应用名称
        /// </summary>
        public string name;
        /// <summary>
        /// 图标
        /// </summary>
        public string icon;
        /// <summary>
        /// 套餐ID
        /// </summary>
        public int? packageId;
    }
}
