using System;
using System.Collections.Generic;

namespace WelvoZa
{
    /// <summary>
    /// App entry from the newest-apps list; price stays null when the server omits it.
    /// </summary>
    [Serializable]
    public class NewRecoderModel
    {
        /// <summary>
        /// 应用Id
        /// </summary>
        public int appId;
        /// <summary>
        /// 应用名称
        /// </summary>
        public string name;
        /// <summary>
        /// 应用分类
        /// </summary>
        public string type;
        /// <summary>
        /// 应用子分类
        /// </summary>
        public string subType;
        /// <summary>
        /// 应用下载数量
        /// </summary>
        public int downloadCount;
        /// <summary>
        /// 套餐ID
        /// </summary>
        public int packageId;
        /// <summary>
        /// 应用图标url
        /// </summary>
        public string icon;

        /// <summary>
        /// 计费类型 FREE-免费 CHARGE-收费 NONE-默认
        /// </summary>
        public string feeType;

        /// <summary>
        /// 价格
        /// </summary>
        public double? price;

        /// <summary>
        /// 支付的产品ID，根据不同的平台规则，分配不一样的产品ID
        /// </summary>
        public string goodsCode;

        /// <summary>
        /// 应用版本
        /// </summary>
        public string version;
        /// <summary>
        /// 应用发版时间，毫秒时间戳
        /// </summary>
        public long createTime;
        /// <summary>
        /// 大小流量
        /// </summary>
        public string printSize;

        /// <summary>
        /// 应用packagename
        /// </summary>
        public string packageName;

        /// <summary>
        /// 应用版本编号
        /// </summary>
        public int? versionCode;

        /// <summary>
        /// Same statistic keys as the app-detail model, so both report in one shape; Add throws
        /// only on a repeated key, which cannot happen with these fixed keys.
        /// </summary>
        public Dictionary<string, string> ToStatisticExtra(string btnName)
        {
            Dictionary<string, string> extra = new Dictionary<string, string>();
            extra.Add("appId", appId.ToString());
            extra.Add("appName", name);
            extra.Add("version", version);
            extra.Add("pkgName", packageName);
            extra.Add("buttonName", btnName);
            return extra;
        }
    }
}
