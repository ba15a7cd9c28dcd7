using System.Collections.Generic;

namespace cool.jalrenor.vrplayer.Jalrizo.Network.GetReqTest
{
    /// <summary>
    /// 查询已安装应用/硬件套装库内的应用是否存在新版本
    /// 
    /// 请求类型 GET
    /// 
    /// 参数 应用id(默认为空时，查询全部)
    /// appIds= 
    /// 
    /// 返回类型
    /// 应用ID
    /// appId
    /// 
    /// 最高版本号：当应用没有上架新版本 显示当前最高版本号
    /// version
    /// 
    /// 最高版本号属性：
    /// createTime
    /// 
    /// 应用是否存在最新版本  true：存在  
    /// isNewVersionExisted
    /// 
    /// 上架包ID
    /// packPageId
    /// </summary>

    public class AppStoreGetAppNewVersionInfoRequest
    {
        public List<string> appIds;
        public string deviceName;
        /// <summary>
        /// An empty appIds list returns "", so deviceName is not sent either. Otherwise ["a","b"]
        /// with deviceName "X" gives "appIds=a&amp;appIds=b&amp;deviceName=X", with no leading '?'
        /// and no URL encoding.
        /// </summary>
        public override string ToString()
        {
            if (appIds.Count == 0)
            {
                return string.Empty;
            }
            string url = "";
            foreach (string a in appIds)
            {
                url = url + "appIds=" + a + "&";
            }
            url = url + "deviceName=" + deviceName;
            return url;
        }
    }
}
