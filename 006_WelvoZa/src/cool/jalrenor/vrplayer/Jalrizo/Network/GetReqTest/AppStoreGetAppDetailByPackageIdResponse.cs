/*
 * Serializable app package detail: package and app ids, version, size, fee and price, download
 * counts, descriptions, images and download path. Fields declared nullable can come back absent,
 * leaving null instead of zero.
 */
using System;

namespace cool.jalrenor.vrplayer.Jalrizo.Network.GetReqTest
{
    /*
     * 根据包id查询详细信息
     */
    [Serializable]
    public class AppStoreGetAppDetailByPackageIdResponse
    {
        public int id;
        public int appId;//应用id
        public int apkSourceId;
        public string version;//更新版本
        public long createTime;//年月日
        public int? packageId;//表中包名
        public string printSize;//大小KB.MB,字符格式
        public string fileName;//apk包名
        public string updateIntro;
        public string feeType;//是否收费(免费/收费)应用
        public double? price;//价格：单位，元
        public int? downloadCount;//包下载量
        public int? appDownloadCount;//应用下载量
        public string introduction;
        public string keyWords;//关键词
        public string shortIntro;
        public string icon;// 图片
        public string screenShots;
        public string video;
        public string apkSourcePath;// 下载路径
        public string name;// 名称
        public string appProvider;//厂商
        public string packageName;//表中包名
        public int? versionCode;
    }
}
