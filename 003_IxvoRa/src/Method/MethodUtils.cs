/*
 * Static helpers for a Unity app: local-time Unix timestamps, formatted clock strings, Text width
 * measuring, process lookup and termination, directory sizes, network type, public-IP and DNS
 * lookups, and disk-space queries. The two network lookups keep static caches and hand their
 * results to callbacks. The disk queries read drive info on Android and call native functions on
 * iOS.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace IxvoRa.Method
{
    public static class MethodUtils
    {
        /// <summary>
        /// 获取10位时间戳 与java、php、C#对接时使用
        /// </summary>
        /// <returns></returns>
        public static long GetTimeStampSeconds()
        {
            // Both DateTimes are local, so the difference is the time elapsed since the epoch.
            // Convert.ToInt64 rounds to the nearest whole second, and current dates give 10
            // digits.
            return Convert.ToInt64((DateTime.Now - TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0, 0))).TotalSeconds);
        }


        /// <summary>
        /// 获取13位时间戳 与javascript对接时使用
        /// </summary>
        /// <returns></returns>
        public static long GetTimeStampMiliseconds()
        {
            // The same difference in milliseconds gives 13 digits for current dates.
            return Convert.ToInt64((DateTime.Now - TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0, 0))).TotalMilliseconds);
        }
        /// <summary>
        /// 毫秒时间戳转DateTime形式的时间
        /// </summary>
        /// <param name="timeStamp"></param>
        /// <returns></returns>
        public static DateTime ParseMilisecondsTimeStampToDateTime(long timeStamp)
        {
            // Reverses GetTimeStampMiliseconds: 1000 gives the epoch plus one second, in local
            // time.
            DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            DateTime dt = startTime.AddMilliseconds(timeStamp);
            return dt;
        }

        /// <summary>
        /// 获取格式化年月日时分秒形式的时间字符串（精确到秒）
        /// 格式： 2019-11-07 21:43:19
        /// </summary>
        /// <returns></returns>
        public static string GetFormatDateSecondString()
        {
            return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>
        /// 获取格式化年月日时分秒形式的时间字符串（精确到毫秒）
        /// 格式： 2019-11-07 21:43:19:574
        /// </summary>
        /// <returns></returns>
        public static string GetFormatDateMilisecondString()
        {
            return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff");
        }
        /// <summary>
        /// 计算文本长度
        /// </summary>
        /// <param name="message">文本内容</param>
        /// <param name="tex">Text</param>
        /// <returns></returns>
        private static int CalculateLengthOfText(string message, Text tex)
        {
            int totalLength = 0;
            Font myFont = tex.font;
            // Glyphs must be requested into the font texture at this size and style before
            // GetCharacterInfo can return their metrics.
            myFont.RequestCharactersInTexture(message, tex.fontSize, tex.fontStyle);
            CharacterInfo characterInfo = new CharacterInfo();

            char[] arr = message.ToCharArray();

            foreach (char c in arr)
            {
                myFont.GetCharacterInfo(c, out characterInfo, tex.fontSize);
                // The width is the sum of each character's advance.
                totalLength += characterInfo.advance;
            }

            return totalLength;
        }

        /// <summary>
        /// 指定进程是否在运行
        /// </summary>
        /// <param name="processName"></param>
        /// <returns></returns>
        public static bool CheckProcess(string processName)
        {
            bool isrun = false;
            // The result is true when any live process name contains processName as a substring.
            // An empty processName matches every process.
            Process[] arrayProcess = Process.GetProcesses();    // 获得所有进程
            int i = 0;
            foreach (Process p in arrayProcess)
            {
                // Processes that exit or deny access while being queried throw, and the catch
                // skips them.
                try
                {
                    i++;
                    if (!p.HasExited)
                    {
                        if (p.ProcessName.Contains(processName))
                        {
                            LorroLin.MGPLogger.LogInfo(processName + "正在运行");
                            isrun = true;
                            continue;
                        }
                        else
                        if (!p.ProcessName.Contains(processName) && i> arrayProcess.Length)
                        {
                            LorroLin.MGPLogger.LogInfo(processName + "没有运行");
                            isrun = false;
                         
                        }
                    }
                }
                catch (Exception ex) { }
            }

            return isrun;
        }

        /// <summary>
        /// 杀死进程
        /// </summary>
        /// <param name="processName"></param>
        public static void KillProcess(string processName)
        {
            Process[] arrayProcess = Process.GetProcesses();    // 获得所有进程
            foreach (Process p in arrayProcess)
            {
                // Only InvalidOperationException, such as from a process exiting mid-check, is
                // swallowed. Other errors from HasExited or Kill propagate.
                try
                {
                    if (!p.HasExited)
                    {
                        // Unlike CheckProcess, this needs an exact name match, and every matching
                        // process is killed.
                        if (p.ProcessName == processName)
                        {
                            p.Kill();
                            LorroLin.MGPLogger.LogInfo("已杀死进程");
                        }
                    }
                }
                catch (InvalidOperationException ex) { }
            }
        }
        //文件大小
        public static long FileSize(string filePath)
        {
            // Uses the same recursive rule as FileHelper.FileSize: a path that is not a file is
            // listed as a directory and its entries are summed.
            long temp = 0;
            //检测指定路径是否为已存在的文件
            if (File.Exists(filePath) == false)
            {
                //判断给出的路径是否是一个文件夹
                //适用于获取其中文件的大小
                string[] fileList = Directory.GetFileSystemEntries(filePath);
                foreach (string file in fileList)
                {
                    temp += FileSize(file);
                }
            }
            else
            {
                //获取给出路径下的文件信息
                //可直接获得路径下的文件大小
                FileInfo Info = new FileInfo(filePath);
                return Info.Length;
            }
            return temp;
        }

        public static System.IntPtr GetP(System.Object Object)
        {
            if (Object == null)
            {
                return System.IntPtr.Zero;
            }
            System.IntPtr p = System.IntPtr.Zero;
            // Returns the handle of the object's runtime type, not of the instance, so two objects
            // of one type give the same value.
            p = Object.GetType().TypeHandle.Value;
            return p;
        }

        /// <summary>
        /// 获取当前网络类型
        /// </summary>
        /// <returns></returns>
        public static string GetCurrentNetworkType()
        {
            // Any reachability value other than the three checked returns an empty string.
            string type = "";
            if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
            {
                type = "Mobi";
            }
            else if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
            {
                type = "Wifi";
            }
            else if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                type = "NotReachable";
            }
            return type;
        }

        /// <summary>
        /// Keeps the address found by GetLocalIP for later calls. It stays null or empty until a
        /// lookup matches.
        /// </summary>
        private static string localIP = null;
        /// <summary>
        /// 获取外网Ip
        /// </summary>
        /// <returns></returns> 
        public static void GetLocalIP(Action<string> action)
        {
            // A cached address is passed to the callback synchronously, on the caller's thread.
            if (!string.IsNullOrEmpty(localIP))
            {
                action.Invoke(localIP);
            }
            else
            Async.AsyncWorker.Dispatch_async(async () =>
            {
                // The page is fetched in the first delegate handed to AsyncWorker, and the
                // callback runs in the second.
                using (WebClient wc = new WebClient())
                {
                    try
                    {
                        wc.Credentials = CredentialCache.DefaultCredentials;
                        Byte[] pageDate = wc.DownloadData("http://pv.sohu.com/cityjson?ie=utf-8");
                        string ip = Encoding.UTF8.GetString(pageDate);
                        wc.Dispose();
                        // Takes the first text matching four dot-separated digit groups, where the
                        // first group has two or three digits. With no match, Value is empty, so
                        // the cache stays empty and the next call fetches again.
                        Match rebool = Regex.Match(ip, @"\d{2,3}\.\d{1,3}\.\d{1,3}\.\d{1,3}");
                        localIP = rebool.Value;

                    }
                    catch (Exception e)
                    {
                        // On failure localIP keeps its previous value, so the callback receives
                        // null or an empty string.
                        Logger.LogInfo("------GetLocalIP------ exception: " + e.ToString());
                    }
                }
            }, () => {
                action.Invoke(localIP);
            });
        }
        /// <summary>
        /// Maps each host name to its first resolved address. It is shared across calls and guarded
        /// by locking on itself.
        /// </summary>
        static Dictionary<string, string> hostIpDic;
        public static void GetHostIp(string url,Action<string> onGetIP)
        {
            // new Uri throws for relative or malformed URLs before any callback runs.
            Uri uri = new Uri(url);
            if (hostIpDic == null)
            {
                hostIpDic = new Dictionary<string, string>();
            }

            string cachedIp;
            bool isCached;
            lock (hostIpDic)
            {
                isCached = hostIpDic.TryGetValue(uri.Host, out cachedIp);
            }
            if (isCached)
            {
                onGetIP?.Invoke(cachedIp);
            }
            else
            Async.AsyncWorker.Dispatch_async(() =>
            {
                try
                {
                    // Only the first address of the DNS entry is stored. An empty address list
                    // throws and is logged like any other failure.
                    var ips = System.Net.Dns.GetHostEntry(uri.Host);
                    lock (hostIpDic)
                    {
                        hostIpDic[uri.Host] = ips.AddressList[0]?.ToString();
                    }
                }
                catch (Exception e)
                {
                    Logger.LogError("------GetHostIp------ exception: " + e.ToString());
                }
            }, () => {
                // The callback rereads the cache, so a failed lookup reports an empty string and a
                // later call tries again.
                lock (hostIpDic)
                {
                    isCached = hostIpDic.TryGetValue(uri.Host, out cachedIp);
                }
                if (isCached)
                {
                    onGetIP?.Invoke(cachedIp);
                }
                else
                {
                    onGetIP?.Invoke("");
                }
            });
        }

        /// <summary>
        /// "__Internal" binds to native code linked into the iOS player, and these functions are
        /// called only in the iPhone branches below.
        /// </summary>
        [DllImport("__Internal")]
        static extern long GetFreeDiskSpace();

        [DllImport("__Internal")]
        static extern long GetDiskSpace();
        public static long DiskTotalFreeSize()
        {
            // 1 GiB (1073741824 bytes) is returned on other platforms, and on Android when no
            // ready drive name contains "storage/emulated".
            long free = 1024 * 1024 * 1024;
            if (Application.platform == RuntimePlatform.Android)
            {
                DriveInfo[] drives = DriveInfo.GetDrives();
                foreach (var info in drives)
                {
                    // The first ready drive whose name contains "storage/emulated" is taken as
                    // device storage.
                    if (info.Name.Contains("storage/emulated") && info.IsReady)
                    {
                        free = info.TotalFreeSpace;
                        break;
                    }
                }
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                free = GetFreeDiskSpace();
            }
            return free;
        }

        public static long DiskTotalSize()
        {
            // Uses the same fallback and drive choice as DiskTotalFreeSize but reads total rather
            // than free space.
            long total = 1024 * 1024 * 1024;
            if (Application.platform == RuntimePlatform.Android)
            {
                DriveInfo[] drives = DriveInfo.GetDrives();
                foreach (var info in drives)
                {
                    if (info.Name.Contains("storage/emulated") && info.IsReady)
                    {
                        total = info.TotalSize;
                        break;
                    }
                }
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                total = GetDiskSpace();
            }
            return total;
        }

        public static long DiskUsedSize()
        {
            // These are two separate queries. Where both fall back to 1 GiB, the used size is 0.
            return DiskTotalSize() - DiskTotalFreeSize();
        }
    }
}
