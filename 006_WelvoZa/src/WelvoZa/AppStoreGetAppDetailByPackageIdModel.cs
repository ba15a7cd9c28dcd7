using System;
using System.Collections.Generic;

namespace WelvoZa
{
    /// <summary>
    /// App detail for one package; nullable ints and price stay null when the server omits them.
    /// </summary>
    [Serializable]
    public class AppStoreGetAppDetailByPackageIdModel
    {
        /// <summary>
        /// 数据ID
        /// </summary>
        public int id;

        /// <summary>
        /// 应用库ID
        /// </summary>
        public int appId;


        /// <summary>
        /// No description in the payload docs; kept as a raw string.
        /// </summary>
        public string apkSourceId;

        /// <summary>
        /// 版本
        /// </summary>
        public string version;

        /// <summary>
        /// 发布时间，毫秒时间戳
        /// </summary>
        public long createTime;

        /// <summary>
        /// 套餐id
        /// </summary>
        public int? packageId;

        /// <summary>
        /// 大小流量
        /// </summary>
        public string printSize;

        /// <summary>
        /// 文件名
        /// </summary>
        public string fileName;

        /// <summary>
        /// 更新内容
        /// </summary>
        public string updateIntro;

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
        /// 下载次数
        /// </summary>
        public int? downloadCount;
        /// <summary>
        /// app下载次数
        /// </summary>
        public int? appDownloadCount;
        /// <summary>
        /// 应用介绍
        /// </summary>
        public string introduction;
        /// <summary>
        /// 搜索关键词
        /// </summary>
        public string keyWords;
        /// <summary>
        /// 应用简介
        /// </summary>
        public string shortIntro;
        /// <summary>
        /// 应用图标
        /// </summary>
        public string icon;
        /// <summary>
        /// 应用截图
        /// </summary>
        public string screenShots;
        /// <summary>
        /// 视频
        /// </summary>
        public string video;

        /// <summary>
        /// Source path of the package file, paired with apkSourceId.
        /// </summary>
        public string apkSourcePath;
        /// <summary>
        /// 应用名称
        /// </summary>
        public string name;


        /// <summary>
        /// 应用提供商
        /// </summary>
        public string appProvider;

        /// <summary>
        /// Android package name, also sent as pkgName in statistics.
        /// </summary>
        public string packageName;

        /// <summary>
        /// 应用版本编号
        /// </summary>
        public int? versionCode;

        /// <summary>
        /// Builds the extra map for a button statistic. Dictionary.Add throws on a duplicate key,
        /// so each key appears once; null name, version or packageName are stored as null values.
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
