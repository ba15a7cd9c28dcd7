/*
 * Lookup tables that turn server result codes into Chinese messages for the user. String codes
 * cover download and play errors, and integer codes cover SMS verification and login. The download
 * and play tables share the same keys but word each message for their own action. A code with no
 * entry throws on indexer lookup, so TryGetValue or ContainsKey is needed.
 */
using System.Collections.Generic;

public class GlobalReturnCode {
    public static Dictionary<string, string> downloadCodeDic = new Dictionary<string, string> {{ "400","节目已下线，请试试其他精彩节目" }, { "401","请求参数已过期" }, { "403","由于版权问题，该节目无法下载" },
    { "404","节目文件被咪咕星人抓走了~" }, { "409","由于版权原因，登录后下载~" }, { "410","应用或者终端错误，请核对配置" }, { "411","由于版权原因，本节目仅限中国移动用户下载呦~" }, { "412","暂时无法下载哦~" }, { "413","当前版本不支持此节目下载，请更新新版本试试~" } };

    public static Dictionary<string, string> playCodeDic = new Dictionary<string, string> { { "400","节目已下线，请看看其他精彩节目~" }, { "401","请求参数已过期" }, { "403","不要着急~正片即将上线呦！" },
    { "404","节目文件被咪咕星人抓走了~" }, { "409","由于版权原因，登录后可观看~" }, { "410","应用或者终端错误，请核对配置" }, { "411","由于版权原因，本节目仅限中国移动用户播放呦~" }, { "412","暂时无法观看哦~" }, { "413","当前版本不支持此节目播放，请更新新版本试试~" } };

    /// <summary>
    /// Two different codes here, 102222 and 102225, map to the same network message.
    /// </summary>
    public static Dictionary<int, string> smsCodeDic = new Dictionary<int, string> { { 102000,"发送验证码成功" }, { 103900 ,"操作太频繁了，请稍后再试"}, { 103505 ,"验证码发送达到每日限制"}, { 102222,"网络不给力，请稍后重试"},
    { 103108,"验证码错误"}, { 102225,"网络不给力，请稍后重试"}
    };

    public static Dictionary<int, string> loginCodeDic = new Dictionary<int, string> { { 102000,"登录成功" }, { 103108 ,"验证码错误"}};
}
