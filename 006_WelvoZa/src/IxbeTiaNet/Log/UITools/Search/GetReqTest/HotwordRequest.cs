using System;

namespace IxbeTiaNet.Log.UITools.Search.GetReqTest
{
    /// <summary>
    /// 获取热点词
    /// 
    /// 请求类型 GET
    /// 
    /// 参数
    //copyrightTerminal 版权平台："IPTV（默认）、ITV", 非null 测试IPTV
    //sid  (Session ID) 用户session
    //ct sid的类型，21：机顶盒客户端、22：网站客户端, 非null 测试21
    //appVersion F1版本号，非null 测试2.1.0
    //more  是否下发其他关联信息：1下发、0不下发,默认0
    //appName APP应用名称，非null 测试YOUPPY
    //msisdn 手机号,非null 无此字段
    //clientId 客户端ID,非null 无此字段
    //imei IMEI,非null
    //userId: 用户ID,非null 无此字段
    //contType 主题ID: 测试165(后面测试也出现如166，225，227)
    /// </summary>
    [Serializable]
    public class HotwordRequest
    {
        /// <summary>
        /// F1版本号
        /// </summary>
        public string appVersion;
        /// <summary>
        /// 获取返回信息的key
        /// </summary>
        public string copyrightTerminal;
        /// <summary>
        /// sid的类型
        /// </summary>
        public string ct;
        /// <summary>
        /// (Session ID)
        /// </summary>
        public string sid;
        /// <summary>
        /// 是否下发其他关联信息：1下发、0不下发,默认0
        /// </summary>
        public string more;
        /// <summary>
        /// 获取返回信息的代表点击的索引 appName
        /// </summary>
        public string appName;
        /// <summary>
        /// 手机号
        /// </summary>
        public string msisdn;
        /// <summary>
        /// 客户端ID
        /// </summary>
        public string clientId;
        /// <summary>
        /// IMEI
        /// </summary>
        public string imei;
        /// <summary>
        /// 用户ID
        /// </summary>
        public string userId;

        /// <summary>
        /// 主题ID
        /// </summary>
        public string contType;
        /// <summary>
        /// Builds the query string with its leading '?', with all eleven fields in fixed order and
        /// no URL encoding. A null field gives an empty value such as "&amp;msisdn=&amp;".
        /// </summary>
        public override string ToString()
        {
            return string.Format(
                "?appVersion={0}&copyrightTerminal={1}&ct={2}&sid={3}&more={4}&appName={5}&msisdn={6}&clientId={7}&imei={8}&userId={9}&contType={10}"
                ,appVersion
                , copyrightTerminal
                , ct
                , sid
                , more
                , appName
                , msisdn
                , clientId
                , imei
                , userId
                , contType);
        }
    }
}
