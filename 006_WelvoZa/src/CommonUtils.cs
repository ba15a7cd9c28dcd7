/*
 * Static helpers shared across the app: Android device and application queries through
 * JavaObjectContainer, timestamps measured from an epoch converted to local time, host and public
 * IP lookup, text width measurement and string joining. When no cached answer exists, each IP
 * lookup starts a new thread for the blocking network work. The thread then hands the result and
 * the callback to MessageCenter as a queued message instead of invoking the callback on the worker
 * thread. A cached answer skips the thread and calls back at once on the caller's thread.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using DispatchMessageType = IxvoRa.Class.PostMessageType;

public class CommonUtils {
    /// <summary>
    /// Incremented by each GetPictureID call; nothing here resets it.
    /// </summary>
    private static int pictureId = 0;
    public static string LocalIp;
    /// <summary>
    /// Maps a host name to its first resolved address. GetHostIp creates it lazily, and access is
    /// guarded by locking on the dictionary itself because worker threads write to it.
    /// </summary>
    private static Dictionary<string, string> hostIpDic;

    public static string GetPictureID() {
        var unityActiviy = JavaObjectContainer.Instance.CurrentActivity;
        var appUid = JavaObjectContainer.Instance.CommonUtils.CallStatic<int>("GetApplicationUid", unityActiviy);
        string headerId = appUid.ToString();
        string dataId = ((pictureId++)).ToString();
        string tickId = GetTimeStampMiliseconds().ToString();

        // The three parts are joined with no separator, so uid 123, counter 4 and tick 5678 give
        // "12345678".
        return headerId + dataId + tickId;
    }
    public static string GetDeviceName() {
        var currentActivity = JavaObjectContainer.Instance.CurrentActivity;
        var name = JavaObjectContainer.Instance.CommonUtils.CallStatic<string>("GetDeviceName");
        return name;
    }
    /// <summary>
    /// 根据TimeZone类取得时间戳（单位：秒）
    /// </summary>
    public static long GetTimeStampSeconds() {
        return Convert.ToInt64((DateTime.Now - TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0, 0))).TotalSeconds);
    }
    /// <summary>
    /// 根据类TimeZone取得时间戳（单位：毫秒）
    /// </summary>
    public static long GetTimeStampMiliseconds() {
        return Convert.ToInt64((DateTime.Now - TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0, 0))).TotalMilliseconds);
    }
    /// <summary>
    /// 取得某一时刻的时间戳（单位：秒），与 GetTimeStampSeconds 同样按本地时区计算
    /// </summary>
    public static int GetTimeStamp(DateTime time) {
        return Convert.ToInt32((time - TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0, 0))).TotalSeconds);
    }
    /// <summary>
    /// 将毫秒类型的时间戳转换为DateTime类型
    /// </summary>
    public static DateTime ParseMilisecondsTimeStampToDateTime(long timeStamp) {
        return TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1)).AddMilliseconds(timeStamp);
    }
    /// <summary>
    /// 获取域名的IP地址
    /// </summary>
    public static void GetHostIp(string url, Action<string> onGetIP) {

        if (string.IsNullOrEmpty(url)) {
            MessageCenter.Instance.DispatchMessage(new GetHostIpMessage("0.0.0.0", onGetIP), DispatchMessageType.Queued);
            return;
        }
        // Only the host part is used as the cache key, so two URLs on the same host share one
        // lookup.
        Uri uri = new Uri(url);

        if (hostIpDic == null) {
            hostIpDic = new Dictionary<string, string>();
        }

        string cachedIp;
        bool isCached;
        lock (hostIpDic) {
            isCached = hostIpDic.TryGetValue(uri.Host, out cachedIp);
        }
        // A cache hit calls back synchronously on the caller's thread, unlike the queued path
        // below.
        if (isCached) {
            onGetIP?.Invoke(cachedIp);
            return;
        }

        Thread thread = new Thread(() => {
            try {
                var ips = Dns.GetHostEntry(uri.Host);

                lock (hostIpDic) {
                    hostIpDic[uri.Host] = ips.AddressList[0]?.ToString();
                }

                MessageCenter.Instance.DispatchMessage(new GetHostIpMessage(ips.AddressList[0]?.ToString(), onGetIP), DispatchMessageType.Queued);
            }
            catch (Exception e) {
                UnityEngine.Debug.Log(e.ToString());
                MessageCenter.Instance.DispatchMessage(new GetHostIpMessage("0.0.0.0", onGetIP), DispatchMessageType.Queued);
            }
        });
        thread.Start();
    }
    /// <summary>
    /// 获取当前公网IP
    /// </summary>
    public static void GetLocalIP(Action<string> onGetWANIp) {
        // LocalIp stays empty after a failed download, so the next call goes to the network again.
        if (!string.IsNullOrEmpty(LocalIp)) {
            onGetWANIp(LocalIp);
            return;
        }

        Thread thread = new Thread(() => {
            using (System.Net.WebClient webclient = new System.Net.WebClient()) {
                try {
                    webclient.Credentials = System.Net.CredentialCache.DefaultCredentials;
                    Byte[] pageData = webclient.DownloadData("http://pv.sohu.com/cityjson?ie=utf-8");
                    string datastring = System.Text.Encoding.UTF8.GetString(pageData);
                    webclient.Dispose();
                    // Takes the first dotted-quad in the response whose first group has two or
                    // three digits. With no match, Value is the empty string, which is both stored
                    // and dispatched.
                    Match matched = Regex.Match(datastring, @"\d{2,3}\.\d{1,3}\.\d{1,3}\.\d{1,3}");
                    LocalIp = matched.Value;

                    MessageCenter.Instance.DispatchMessage(new GetWANIpMessage(matched.Value, onGetWANIp), DispatchMessageType.Queued);
                }
                catch (Exception) {
                    MessageCenter.Instance.DispatchMessage(new GetWANIpMessage(string.Empty, onGetWANIp), DispatchMessageType.Queued);
                }
            }
        });
        thread.Start();
    }
    /// <summary>
    /// 计算字符串长度
    /// </summary>
    public static int CalculateLengthOfText(string message, Text tex) {
        int totalLength = 0;
        Font myFont = tex.font;

        // Characters must be rendered into the font texture at this size and style before
        // GetCharacterInfo can report them.
        myFont.RequestCharactersInTexture(message, tex.fontSize, tex.fontStyle);
        CharacterInfo characterInfo;
        characterInfo = new CharacterInfo();

        char[] arr = message.ToCharArray();

        foreach(var c in arr) {
            myFont.GetCharacterInfo(c, out characterInfo, tex.fontSize);
            // Advance is each glyph's horizontal pixel step, so "ab" with advances 10 and 12 gives
            // 22.
            totalLength += characterInfo.advance;
        }

        return totalLength;
    }

    public delegate string JoinSelector<T>(in T item);

    /// <summary>
    /// 拼接列表中每项选出的字符串；选出 null 或空串的项跳过，例如 id 列表 "a,b"
    /// </summary>
    public static string Join<T>(IEnumerable<T> items, string separator, JoinSelector<T> selector) {
        List<string> values = new List<string>();
        // A null list yields an empty string rather than throwing.
        if (items != null) {
            foreach (var item in items) {
                string value = selector(in item);
                if (!string.IsNullOrEmpty(value)) {
                    values.Add(value);
                }
            }
        }
        return string.Join(separator, values);
    }
}
