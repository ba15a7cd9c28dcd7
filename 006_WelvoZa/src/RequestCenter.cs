/*
 * Wraps MobileRequest calls for textures and play URLs. Each request is timed in milliseconds, its
 * outcome is passed to the caller's callbacks, and a quality statistics event is then sent.
 * Texture results carry the byte count. For play URLs with a non-empty primary URL, that URL and
 * each non-empty UrlInfos URL go through EncryptPlayUrl and are tagged with the current video's
 * session. Statistics are sent only after asynchronous IP lookups finish.
 */
using WelvoZa;
using ZalteRia;
using CyriNia;
using IxvoRa.Class;
using IxvoRa.Method;
using LorroLin;
using SolvaLin;
using MGPStatistics = SolvaLin.BraraTix;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public static class RequestCenter
{

    /// <summary>
    /// 获取纹理
    /// </summary>
    public static IEnumerator GetTexture(string path, Action<Texture2D> success, Action<string> failed = null, bool isCache = true)
    {
        // Timed from this call, not from iteration: this method is not an iterator, so its body
        // runs as soon as it is called.
        long startGetImageTimeInterval = MethodUtils.GetTimeStampMiliseconds();
        string result = "0";
        return MobileRequest.GetTexture(path, (texture, bytes)=>
        {
            // The caller's callback runs before logging, so an exception thrown from it skips the
            // statistics event.
            success?.Invoke(texture);
            ksLogImageDownloadEvent(startGetImageTimeInterval, result, path, bytes.ToString());
        }, (error)=> 
        {
            failed?.Invoke(error);
            ksLogImageDownloadEvent(startGetImageTimeInterval, "1", path, "0");
        }, isCache);
    }


    private static void ksLogImageDownloadEvent(long startTimeInterval, string result, string imageUrl, string size)
    {
        // Elapsed time is fixed before the IP lookups, so their duration is not counted; for
        // example, start 1000 and now 1350 give loadTime "350".
        long loadTimeInterval = MethodUtils.GetTimeStampMiliseconds() - startTimeInterval;
        string networkType = MethodUtils.GetCurrentNetworkType();
        MethodUtils.GetLocalIP((localIP) =>
        {
            MethodUtils.GetHostIp(imageUrl, (imageIP) =>
            {
                // 打点
                MGPStatistics.SendQualityEvent(new PictureDownloadTimeEvent()
                {
                    networkType = networkType,
                    loadTime = loadTimeInterval.ToString(),
                    picID = Guid.NewGuid().ToString(),
                    size = size,
                    result = result,
                    programeUrl = imageUrl,
                    localDns = localIP,
                    picIP = imageIP,
                });
            });
        });
    }

    /// <summary>
    /// 请求获取视频播放信息
    /// </summary>
    /// <param name="contId">视频ID</param>
    /// <param name="success">成功回调</param>
    /// <param name="failed">失败回调</param>
    public static Coroutine GetPlayUrlData(string contId, Action<VideoPlayUrlModel, VideoPlayUrlResponseType, string> success, Action<RestException> failed, RequestConfig config = null)
    {
        string networkType = MGVRRouter.GetNetworkType();
        string ua = MGVRRouter.GetUA();
        string systemVersion = MGVRRouter.GetSystemVersion();
        string deviceChip = MGVRRouter.GetDeviceChip();
        // Device details and the encrypted parameter are read at call time; the parameter uses the
        // APP_VERSION_CODE that ApplicationInit.InitRequestDll stores.
        string encryptParam = MGVRRouter.GetEncryptPlayUrlParam(Singleton<ClassFactory>.Instance.dataSetting.CurrentDataSetting().APP_VERSION_CODE, contId);

        VideoPlayUrlRequest request = new VideoPlayUrlRequest(contId, networkType, ua, systemVersion, deviceChip, encryptParam);
        long startTimeInterval = MethodUtils.GetTimeStampMiliseconds();
        return MobileRequest.GetPlayUrlData(request, (model, type, message, code) =>
        {
            long loadTimeInterval = MethodUtils.GetTimeStampMiliseconds() - startTimeInterval;
            string playUrl = "";
            string result = "0";
            // No model with code 404 gives "404", no model with code 0 or below gives "1", and any
            // model gives "0", even with an empty URL.
            if (model == null)
            {
                if (code > 0)
                {
                    result = code.ToString();
                }
                else
                {
                    result = "1";
                }
            }
            else if (!string.IsNullOrEmpty(model.UrlInfo?.Url))
            {
                // With no current video the null-conditional yields null, which concatenates as
                // empty, so the URL ends with "&firstSessionId=".
                playUrl = MGVRRouter.EncryptPlayUrl(model.UrlInfo?.Url) + "&firstSessionId=" + VideoSourceAdapter.currentVideo?.PlaySession;
                model.UrlInfo.Url = playUrl;

                if (model.UrlInfos != null)
                {
                    for (int i = 0; i < model.UrlInfos.Count; i++)
                    {
                        string url = "";
                        if (!string.IsNullOrEmpty(model.UrlInfos[i].Url))
                        {
                            url = MGVRRouter.EncryptPlayUrl(model.UrlInfos[i].Url) + "&firstSessionId=" + VideoSourceAdapter.currentVideo?.PlaySession;
                            model.UrlInfos[i].Url = url;
                        }
                    }
                }
            }

            // Success is reported even when model is null; the logged playUrl stays empty unless
            // the primary URL was rewritten.
            success?.Invoke(model, type, message);
            ksLogGetPlayUrlEvent(loadTimeInterval.ToString(), playUrl, result, contId);
        }, (error)=>
        {
            long loadTimeInterval = MethodUtils.GetTimeStampMiliseconds() - startTimeInterval;
            string playUrl = "";
            string result = "0";

            // Same mapping as the success path: a positive status code such as 500 is logged as
            // "500", anything else as "1".
            if (error.StatusCode > 0)
            {
                result = error.StatusCode.ToString();
            }
            else
            {
                result = "1";
            }
           
            failed?.Invoke(error);
            ksLogGetPlayUrlEvent(loadTimeInterval.ToString(), playUrl, result, contId);
        }, config);
    }

    private static void ksLogGetPlayUrlEvent(string loadTime, string playUrl, string result, string contID)
    {
        string account = "";
        // Account stays empty for users who are not logged in; otherwise it is the mobile value
        // from the second token data.
        if (SingletonSuperMono<AccountManager>.Instance.IsLogin)
        {
            account = SingletonSuperMono<AccountManager>.Instance.secondTokenData.mobile;
        }
        string networkType = MethodUtils.GetCurrentNetworkType();
        // 本地DNS
        MethodUtils.GetLocalIP((ipAddress) =>
        {
            // Network type is read before the lookup, but PlaySession is read when this callback
            // runs, so it reflects the video current at that moment.
            MGPStatistics.SendQualityEvent(new GetPlayUrlEvent()
            {
                ContentID = contID,
                playSessionID = VideoSourceAdapter.currentVideo.PlaySession,
                loadTime = loadTime,
                playurl = playUrl,
                result = result,
                account = account,
                networkType = networkType,
                localDns = ipAddress,
                preloadHitStatus = "0",
            });
        });
    }

}
