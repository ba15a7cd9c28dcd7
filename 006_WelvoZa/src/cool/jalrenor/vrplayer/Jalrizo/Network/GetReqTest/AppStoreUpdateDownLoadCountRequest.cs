/*
 * Holds the app id and package id sent with this request.
 */
namespace cool.jalrenor.vrplayer.Jalrizo.Network.GetReqTest
{
    /*
     * 大数据相关
     */
    public class AppStoreUpdateDownLoadCountRequest
    {
        public int appId;
        public int packageId;
    }
}
