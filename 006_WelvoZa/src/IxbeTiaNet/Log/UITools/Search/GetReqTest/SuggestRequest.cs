using System;

namespace IxbeTiaNet.Log.UITools.Search.GetReqTest
{
    /// <summary>
    /// 搜索联想词
    /// 
    /// 请求类型 GET
    /// 
    /// 参数
    //key 用户输入，非null
    //copyrightTerminal 版权平台："IPTV（默认）、ITV", 非null
    //sid  (Session ID) 用户session
    //ct sid的类型，21：机顶盒客户端、22：网站客户端, 非null
    //appVersion F1版本号，非null
    //packId 搜索接口的packId, 非null
    //msisdn 手机号,非null
    //useId: 用户ID
    /// </summary>
    /// 
    [Serializable]
    public class SuggestRequest
    {
        /// <summary>
        /// 非null
        /// </summary>
        public string appVersion;
        /// <summary>
        /// 用户输入，非null
        /// </summary>
        public string k;
        /// <summary>
        /// 手机号,非null
        /// </summary>
        public string msisdn;
        /// <summary>
        /// 搜索接口的packId, 非null
        /// </summary>
        public string packId;
        /// <summary>
        /// 用户session
        /// </summary>
        public string sid;
        /// <summary>
        /// 用户ID，部分应用下发，比如播放器，选传
        /// </summary>
        public string useId;
    }
}
