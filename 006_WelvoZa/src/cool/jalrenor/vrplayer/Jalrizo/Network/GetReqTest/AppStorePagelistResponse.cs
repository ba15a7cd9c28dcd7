using System.Collections.Generic; 
using System;

namespace cool.jalrenor.vrplayer.Jalrizo.Network.GetReqTest
{
    /*
     *应用市场分页
     */
    /// <summary>
    /// 查询应用市场列表
    /// 
    /// 请求类型 GET
    /// 
    /// 参数 
    /// name=
    /// type=
    /// subType=
    /// deviceName=JalriZo-A3
    /// pageSize=1
    /// pageNumber=1
    /// 
    /// 返回类型 响应体为分页信息objPage
    /// 
    /// </summary>
    [Serializable]
    public class AppStorePagelistResponse
    {
        public List<Record> records;
        /// <summary>
        /// total counts all matching records, while records holds only the current page of size
        /// entries.
        /// </summary>
        public int total;
        public int size;
        public int current;
        public bool searchCount;
        public int pages;
    }

    [Serializable]
    public class Record
    {
        public int appId;//应用id
        public string name;//名称
        public string platform;//目标平台（A1,A2,A3...)
        public string type;// 应用类型
        public string subType;//应用子类型
        public int downloadCount;// 下载量
        public int packageId;// 首表应用id
        public string icon;// 图片
        public string feeType;//是否收费(免费/收费)应用
        /// <summary>
        /// price is a decimal amount. NewRecoder and the detail response use a nullable double
        /// instead.
        /// </summary>
        public decimal price;//价格：单位，元
        public string version;//更新版本
        public long createTime;//年月日
        public string printSize;//大小KB.MB,字符格式
        public float size;//大小,分解后的数字格式
        public string packageName;//表中包名
        /// <summary>
        /// versionCode is nullable, so a record without a version code deserializes to null rather
        /// than 0.
        /// </summary>
        public int? versionCode;//版本号
    }
}
