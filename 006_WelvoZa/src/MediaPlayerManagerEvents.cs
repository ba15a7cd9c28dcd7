/*
 * Turns JSON event strings from the video player into playback actions and analytics records.
 * Metadata events are read as string-to-int maps, and the stereo mode value goes to
 * MediaPlayerManager. Quality events, from playback or from the splash, are read as
 * string-to-string maps, filled with account, device, content and playback-state fields from
 * shared singletons, and sent through SolvaLin.BraraTix.SendQualityEvent. The two quality entry
 * points differ only in the location they pass.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using IxvoRa.Class;

//视频的事件回调管理类，包括各种回调的数据解析，状态机切换信息，视频信息更新等
public class MediaPlayerManagerEvents : Singleton<MediaPlayerManagerEvents>
{
    //视频媒体信息回调
    public void OnReceiveMetaData(int info, string eventData)
    {
        Debug.LogError("mediaPlayerManager__OnReceiveMetaData:info:" + info + "eventData:" + eventData);
        // Every value in eventData must map to an int, or the LitJson conversion fails before the
        // stereo key is checked.
        var d = JsonMapper.ToObject<Dictionary<string, int>>(eventData);
        if (d.ContainsKey("MGMPMoviePlayerMetaDataStereoModeKey"))
        {
            int stereoMode = d["MGMPMoviePlayerMetaDataStereoModeKey"];
            MediaPlayerManager.Instance.GetRealPlayType(stereoMode);
        }
    }

    public void OnHandleSQMEvent(string eventData)
    {
        string location = "";
        // With no current video the null-conditional yields null, and null is then sent as the
        // location.
        location = VideoSourceAdapter.currentVideo?.CurrentPlayerPageID();
        SendSQMEvent(eventData, location);
    }

    public void OnHandleSplashSQMEvent(string eventData)
    {
        string location = "";
        // The splash path always reports the fixed pilot page ID, whatever video is current.
        location = GlobalConstant.PageID_Pilot;
        SendSQMEvent(eventData, location);
    }

    private void SendSQMEvent(string eventData, string location)
    {
        var d = JsonMapper.ToObject<Dictionary<string, string>>(eventData);
        string account = IxvoRa.Class.SingletonSuperMono<AccountManager>.Instance.secondTokenData?.mobile;
        // Dictionary.Add throws if the key already exists, so eventData must not carry account,
        // userId, clientID, title, contentId or contentType; missing token data or video stores
        // null.
        d.Add("account", account);

        string userId = IxvoRa.Class.SingletonSuperMono<AccountManager>.Instance.secondTokenData?.userId;
        d.Add("userId", userId);
        string deviceID = MGVRRouter.GetDeviceUuid();
        if (string.IsNullOrEmpty(deviceID))
        {
            deviceID = "";
        }

        d.Add("clientID", deviceID);

        d.Add("title", VideoSourceAdapter.currentVideo?.name);
        d.Add("contentId", VideoSourceAdapter.currentVideo?.contId);
        d.Add("contentType", VideoSourceAdapter.currentVideo?.contentType);
        //播放会话ID
        string keySession = "Session";
        string keyPlaySessionID = "playSessionID";
        // Copies Session into playSessionID only when the latter is missing: {"Session":"s1"}
        // gains "playSessionID":"s1", while an existing playSessionID is kept.
        if (d.ContainsKey(keySession) && !d.ContainsKey(keyPlaySessionID))
        {
            d.Add(keyPlaySessionID, d[keySession]);
        }

        // The caller's location always replaces any location already present in eventData.
        if (d.ContainsKey("location"))
        {
            d["location"] = location;
        }
        else
        {
            d.Add("location", location);
        }

        //整片ID
        if (!d.ContainsKey("albumId"))
        {
            // From here on each field is added only when eventData lacks it, so values sent by the
            // player take priority.
            string albumId = "";
            if (VideoWindowManager.Instance != null && VideoWindowManager.Instance.VideoContent != null)
            {
                albumId = !string.IsNullOrEmpty(VideoWindowManager.Instance.VideoContent.EpsAssetID)
                    ? VideoWindowManager.Instance.VideoContent.EpsAssetID
                    : "";
            }

            d.Add("albumId", albumId);
        }

        //清晰度
        if (!d.ContainsKey("rateType"))
        {
            string rateType = "";
            if (VideoSourceAdapter.currentVideo?.resolutionType != null)
            {
                rateType = VideoSourceAdapter.currentVideo?.resolutionType.ToString();
            }

            d.Add("rateType", rateType);
        }

        //是否是试看
        if (!d.ContainsKey("isTryPlay"))
        {
            string isTryPlay = "0";
            if (VideoWindowManager.Instance != null && VideoWindowManager.Instance.isTrialVideo())
            {
                isTryPlay = "1";
            }

            d.Add("isTryPlay", isTryPlay);
        }


        //是否是自动播放
        if (!d.ContainsKey("is_autoplay"))
        {
            string is_autoplay = "0";
            if (VideoSourceAdapter.currentVideo != null && VideoSourceAdapter.currentVideo.isAutoplay)
            {
                is_autoplay = "1";
            }

            d.Add("is_autoplay", is_autoplay);
        }

        //续播
        if (!d.ContainsKey("continuousPlayback"))
        {
            string continuousPlayback = "0";
            // With a SettingController present, only the Sequence play type gives "1"; without
            // one, a TV source gives "1" instead.
            if (VideoWindowManager.Instance != null && VideoWindowManager.Instance.SettingController != null)
            {
                if (VideoWindowManager.Instance.SettingController.CurVideoPlayType ==
                    VideoPlayType.Sequence)
                {
                    continuousPlayback = "1";
                }
            }
            else
            {
                if (VideoSourceAdapter.currentVideo?.sourceEnum == PlaySourceEnum.TV)
                {
                    continuousPlayback = "1";
                }
            }

            d.Add("continuousPlayback", continuousPlayback);
        }

        if (!d.ContainsKey("CurNetType"))
        {
            string NetType = "";
            // Falls back to MGVRRouter.GetNetworkType only when no NetWorkManager instance exists.
            if (SingletonSuperMono<WelvoZa.NetWork.NetWorkManager>.Instance != null)
            {
                NetType = SingletonSuperMono<WelvoZa.NetWork.NetWorkManager>.Instance.CurrentNetState.ToString();
            }
            else
            {
                NetType = MGVRRouter.GetNetworkType();
            }

            d.Add("CurNetType", NetType);
        }

        //芯片
        if (!d.ContainsKey("chipSet"))
        {
            d.Add("chipSet", MGVRRouter.GetDeviceChip());
        }

        SolvaLin.BraraTix.SendQualityEvent(d);
    }


}
