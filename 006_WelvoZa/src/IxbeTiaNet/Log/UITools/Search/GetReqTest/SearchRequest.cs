using System;
using System.Collections.Generic;

namespace IxbeTiaNet.Log.UITools.Search.GetReqTest
{
    /// <summary>
    /// 请求搜索
    /// 
    /// 请求类型 POST 测试未实现0814
    /// 
    /// 参数  SearchRequest类
    //copyrightTerminal 版权平台："IPTV（默认）、ITV", 非null
    //sid  (Session ID) 用户session
    //ct sid的类型，21：机顶盒客户端、22：网站客户端, 非null
    //appVersion F1版本号，非null
    //packId 搜索接口的packId, 非null
    //searchFrom 搜索的入口,非null 测试 usbK
    
    //msisdn 手机号,非null
    //userId: 
    //contType 测试 165
    //mediaShape 测试 WH
    //keyword 测试 邓丽君 联想词的返回值
    
    /*
    ・`Key`  类型是： `String`  是否必须： `N`
    描述：用户输入

    ・`copyrightTerminal`  类型是： `String`  是否必须： `N`
    描述：版权平台："IPTV（默认）、ITV"

    ・`ct`  类型是： `String`  是否必须： `N`
    描述：(sid的类型), 根据sid获取userId必传的一个参数 21：机顶盒客户端，22：网站客户端
    默认为空或者null

    ・`sid`  类型是： `String`  是否必须： `N`
    描述：Session ID（默认）

    ・`appVersion`  类型是： `String`  是否必须： `N`
    描述：F1版本号

    ・`searchScene`  类型是： `String`  是否必须： `N`
    描述：搜索场景(参考后表<场景>)

    ・`searchFrom`  类型是： `String`  是否必须： `N`
    描述：搜索的入口(参考后表<入口>)

    ・`packId`  类型是： `String`  是否必须： `N`
    描述：搜索接口的packId

    ・`isCorrectWord`  类型是： `String`  是否必须： `N`
    描述：是否纠错词  传入值1---纠错   传入值2 ---获取返回列表值一样，链接里的值不一样

    ・`isTonkenSearch`  类型是： `String`  是否必须： `N`
    描述：是否token搜索

    ・`msisdn`  类型是： `String`  是否必须： `N`
    描述：手机号

    ・`userId`  类型是： `String`  是否必须： `N`
    描述：用户ID，部分应用下发，比如播放器(当有值的时候传递)

    ・`type`  类型是： `String`  是否必须： `N`
    描述：当前搜索的类型：综合搜索all 、影片movie、图片picture、体育sport、新闻news、片花trailer、粉丝fans、话题topic ,搜索推荐recommend,明星star(11种类型)。注意：(此处是大写字母首字母)

    ・`starId`  类型是： `String`  是否必须： `N`
    描述：明星ID

    ・`contDisplayType`  类型是： `String`  是否必须： `N`
    描述：内容类型：1点播电影 2 点播电视剧 3 点播综艺 4 点播动漫 5 高分直播(暂时被分割)

    ・`pid`  类型是： `String`  是否必须： `N`
    描述：播放的packId(播放界面搜索需要使用)

    ・`mediaShape`  类型是： `String`  是否必须： `N`
    描述：媒体格式:
    LONG_VIDEO：长格式视频，
    SHORT_VIDEO：短格式视频，
    PIC_NORMAL：静态图片，
    PIC_GIF ：动态图片

    ・`copyrightArea`  类型是： `String`  是否必须： `N`
    描述：版权区域

    ・`mediaClusterPerPageSize`  类型是： `String`  是否必须： `N`
    描述：集合条数

    ・`perPageSize`  类型是： `String`  是否必须： `N`
    描述：每页条数

    ・`pageNum` 类型是： `String`  是否必须： `N`
    描述：当前页

    ・`searchGroupFilterList` 类型是： `List` 是否必须： `N`
    描述：当前页
    Key<SearchGroupFilter>
    */

    /// </summary>
    [Serializable]
    public class SearchRequest
    {
        /// <summary>
        /// F1版本号(必填)
        /// </summary>
        public string appVersion;
        /// <summary>
        /// sid的类型, 根据sid获取userId必传的一个参数(必填)
        /// </summary>
        public string ct;
        /// <summary>
        /// 内容类型：1点播电影 2 点播电视剧 3 点播综艺 4 点播动漫 5 高分直播
        /// </summary>
        public string contDisplayType;
        /// <summary>
        /// 版权区域
        /// </summary>
        public string copyrightArea;
        /// <summary>
        /// 是否纠错词
        /// </summary>
        public string isCorrectWord;

        /// <summary>
        /// 是否token搜索
        /// </summary>
        public string isTonkenSearch;
        /// <summary>
        /// 用户输入(必填)
        /// </summary>
        public string keyword;
        /// <summary>
        /// 集合条数
        /// </summary>
        public string mediaClusterPerPageSize;
        /// <summary>
        /// 媒体格式:长格式视频、短格式视频、静态图片、动态图片
        /// </summary>
        public string mediaShape;

        /// <summary>
        /// 播放的packId
        /// </summary>
        public string pid;
        /// <summary>
        /// 手机号
        /// </summary>
        public string msisdn;
        /// <summary>
        /// 搜索接口的packId(必填)
        /// </summary>
        public string packId;
        /// <summary>
        /// 当前搜索的类型：综合搜索、影片、图片、体育、新闻、片花、粉丝、话题
        /// </summary>
        public string type;
        /// <summary>
        /// 每页条数
        /// </summary>
        public string perPageSize;
        /// <summary>
        /// 当前页
        /// </summary>
        public string pageNum;
        /// <summary>
        /// 搜索场景(参考后表<场景>)
        /// </summary>
        public string searchScene;
        /// <summary>
        /// (Session ID)
        /// </summary>
        public string sid;

        /// <summary>
        /// 明星ID
        /// </summary>
        public string starId;
        /// <summary>
        /// 用户ID，部分应用下发，比如播放器
        /// </summary>
        public string userId;
        /// <summary>
        /// Each filter groups items under one type. itemSearchName is the value sent, and
        /// itemShowName is the label shown.
        /// </summary>
        public List<SearchGroupFilter> searchGroupFilterList;
    }

    [Serializable]
    public class SearchGroupFilter
    {
        public List<SearchGroupItem> itemList;
        public string type;
    }

    [Serializable]
    public class SearchGroupItem
    {
        public string itemSearchName;
        public string itemShowName;
    }
}
