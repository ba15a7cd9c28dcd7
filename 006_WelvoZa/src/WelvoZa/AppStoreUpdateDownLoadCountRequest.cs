namespace WelvoZa
{
    /// <summary>
    /// Body for reporting one download of an app package.
    /// </summary>
    public class AppStoreUpdateDownLoadCountRequest
    {
        /// <summary>
        /// 应用ID
        /// </summary>
        public int appId;

        /// <summary>
        /// 应用套餐
        /// </summary>
        public int packageId;
    }
}
