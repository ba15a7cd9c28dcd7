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
    /// 
    /// 属性应用，通过包名匹配，可以匹配升级包，下载路径，图片url，大小
    /// 包属性
    /// packageId
    /// 
    /// 最高版本号：当应用没有上架新版本 显示当前最高版本号
    /// version
    /// 
    /// 最高版本号属性：
    /// createTime
    /// printSize
    /// 
    /// 最高版本号：当应用没有上架新版本 显示当前最高版本号
    /// version
    /// 
    /// 应用是否存在最新版本  true：存在 false：不存在 
    /// isNewVersionExisted
    /// 
    /// 最新版 下载路径
    /// fileName
    /// 
    /// 最新版 图片url
    /// icon
    /// 
    /// 包大小
    /// printSize
    /// </summary>

    public class AppStoreGetAppNewVersionInfoResponse
    {
        // 应用id
        public int appId;
        /// <summary>
        /// 名称
        /// </summary>
        public string name;
        /// <summary>
        /// 应用类型
        /// </summary>
        public string type;
        /// <summary>
        /// 应用子类型
        /// </summary> 
        public string subType;
        /// <summary>
        /// 下载量
        /// </summary>
        public int downloadCount;
        /// <summary>
        /// 套装ID
        /// </summary>
        public int packageId;
        /// <summary>
        /// 图片
        /// </summary>
        public string icon;
        /// <summary>
        /// 是否收费(免费/收费)应用
        /// </summary>
        public string feeType;
        /// <summary>
        /// 价格：单位，元
        /// </summary>
        public float price;
        /// <summary>
        /// 更新版本
        /// </summary>
        public string version;
        /// <summary>
        /// 年月日
        /// </summary>
        public string createTime;
        /// <summary>
        /// 大小KB.MB,字符格式
        /// </summary>
        public string printSize;
        /// <summary>
        /// 包名
        /// </summary>
        public string packageName;

    }
}
