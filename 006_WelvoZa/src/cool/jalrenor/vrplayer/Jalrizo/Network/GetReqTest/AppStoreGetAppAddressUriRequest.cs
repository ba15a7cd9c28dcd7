namespace cool.jalrenor.vrplayer.Jalrizo.Network.GetReqTest
{
    /*
     *  第三方应用安装：判断 第三方应用在应用市场列表下的应用商店
     */
    public class AppStoreGetAppAddressUriRequest
    {
        /// <summary>
        ///视频路径
        /// </summary>
        public string vid;
    }
}
