using System;

namespace cool.jalrenor.vrplayer.Jalrizo.Network.GetReqTest
{
    /*
     *应用市场分页
     */
    /// <summary>
    /// 查询应用市场列表
    /// </summary>
    [Serializable]
    public class NewRecoder
    {
        public int appId;//应用id
        public string name;//名称 
        public string type;// 应用类型
        public string subType;//应用子类型
        public int downloadCount;// 下载量
        public int packageId;// 首表应用id
        public string icon;// 图片地址
        public string feeType;//是否收费(FREE 免费 CHARGE 付费 GGHD 公共基地 PREFERENCE 优惠 OVERDUE 已过期)应用
        /// <summary>
        /// price and versionCode are null when the server omits them.
        /// </summary>
        public double? price;//价格：单位，元
        public string version;//更新版本
        public long createTime;//年月日
        public string printSize;//打印大小KB.MB,字符格式
        public string packageName;//表中包名
        public int? versionCode;//版本号 
    }
}
