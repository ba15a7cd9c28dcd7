/*
 * Forwards analytics events to a Java statistics class and builds typed statistic objects by key.
 * Init fills a table from event keys to statistic classes; StartRecordStatisticEvent uses it to
 * create an instance, and UploadStatisticEvent then asks that instance to upload its data, so Init
 * must run before either. Most other methods wrap one static Java call with a fixed event name.
 * Two message handlers pass IP addresses back through callbacks carried in the messages.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using IxvoRa.Class;

public class StatisticBusiness : BusinessBase
{
    public const string Heartbeat = "60000000"; // vv 心跳
    public const string FirstFrame = "56000004"; // ts_prepared 获取到直播地址时间
    public const string PlayerError = "58000000"; // player_error 播放错误
    public const string PlayerStuck = "56000015"; // video_lock 视频卡顿

    /// <summary>
    /// Maps event keys to concrete statistic classes; it stays null until Init runs, so
    /// StartRecordStatisticEvent throws if called earlier.
    /// </summary>
    private Dictionary<string, Type> statisticTypeDic;

    public override void Init()
    {
        base.Init();
        // Filled only once, so a repeated Init keeps the existing table; Dictionary.Add throws on
        // a duplicate key, so every key listed here must be unique.
        if (statisticTypeDic == null)
        {
            statisticTypeDic = new Dictionary<string, Type>();
            statisticTypeDic.Add("LOGIN_QUALITY_STATISTIC", typeof(LoginQualityStatistic));
            statisticTypeDic.Add("START_LOAD_DELAY_QUALITY_STATISTIC", typeof(StartLoadDelayQualityStatistic));
            statisticTypeDic.Add("CONTENT_INFO_QUALITY_STATISTIC", typeof(GetContentInfoQualityStatistic));
            statisticTypeDic.Add("VIDEO_DOWNLOAD_SPEED_QUALITY_STATISTIC", typeof(VideoDownloadSpeedQualityStatistic));
            statisticTypeDic.Add("PICTURE_LOAD_SPEED_QUALITY_STATISTIC", typeof(PictureDownloadSpeedQualityStatistic));
            statisticTypeDic.Add("GET_PLAY_URL_QUALITY_STATISTIC", typeof(GetPlayUrlQualityStatistic));
            statisticTypeDic.Add("CLICK_BOTTOM_TAB_STATISTIC", typeof(ClickBottomTabStatistic));
            statisticTypeDic.Add("EXPOSE_DATA_STATISTIC", typeof(ExposeDataStatistic));
            statisticTypeDic.Add("INTERACTION_DOWNLOAD_STATISTIC", typeof(InteractionDownloadStatistic));
            statisticTypeDic.Add("PLAY_START_STATISTIC", typeof(PlayStartStatistic));
            statisticTypeDic.Add("LOGOUT_STATISTIC", typeof(LogOutStatistic));
            statisticTypeDic.Add("MEDIA_PLAYER_START_STATISTIC", typeof(MediaPlayerStartStatistic));
            statisticTypeDic.Add("MEDIA_PLAYER_END_STATISTIC", typeof(MediaPlayerEndStatistic));
            statisticTypeDic.Add("APP_CLICK_BOTTOM_TAB_STATISTIC", typeof(AppstoreClickBottomTabStatistic));
            statisticTypeDic.Add("JUMP_INNER_NEW_PAGE", typeof(AppstoreInfoStatistic));
            statisticTypeDic.Add("VR_APPSTORE_BUTTON_CLICK", typeof(AppstoreButtonClickDataStatistic));
            statisticTypeDic.Add("APP_DOWNLOAD_FINISH", typeof(AppDownlodaFinishDataStatistic));

        }
        // These handlers serve IP lookups whose results arrive as messages carrying their own
        // callbacks.
        SingletonMono<MessageCenter>.Instance.RegistMessage("ON_GET_HOSTIP_CALLBACK", OnGetHostIP);
        SingletonMono<MessageCenter>.Instance.RegistMessage("ON_GET_WANIP_CALLBACK", OnGetWANIP);
    }

    #region 服务端埋点
    // 登陆统计
    public void LogUserLogin(string json)
    {
        AndroidJavaClass logClass = Singleton<JavaObjectContainer>.Instance.Statistic;
        // The JSON is forwarded unchanged; this method does not build or check it.
        logClass.CallStatic("logUserLogin", json);
    }

    // 退出统计
    public void LogUserLogout()
    {
        AndroidJavaClass logClass = Singleton<JavaObjectContainer>.Instance.Statistic;
        logClass.CallStatic("logUserLogout");
    }
    #endregion

    #region 下载埋点
    /// <summary>
    /// 开始下载剧集 (is3D: 3D 片源)
    /// </summary>
    public void SetStatisticSeriesLoadEvent(bool is3D)
    {
        LogDownloadLoadEvent("TV_PLAY", is3D);
    }

    /// <summary>
    /// 开始下载电影 (is3D: 3D 片源)
    /// </summary>
    public void SetStatisticMovieLoadEvent(bool is3D)
    {
        LogDownloadLoadEvent("MOVIE", is3D);
    }

    /// <summary>
    /// Sent as a custom event the way InteractionDownloadStatistic sends its events.
    /// </summary>
    private void LogDownloadLoadEvent(string programType, bool is3D)
    {
        // Example: MOVIE with is3D false gives {"programType":"MOVIE","videoType":"2D"}, and each
        // of its quotes is then turned into \" before the text is stored as the params value.
        Dictionary<string, string> eventParams = new Dictionary<string, string>();
        eventParams.Add("programType", programType);
        eventParams.Add("videoType", is3D ? "3D" : "2D");
        Dictionary<string, string> unifyparams = new Dictionary<string, string>();
        unifyparams.Add("type", "INTERACTION_DOWNLOAD_LOAD");
        // Local device time, formatted to the second on a 24-hour clock.
        unifyparams.Add("eventTs", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
        unifyparams.Add("params", JsonMapper.ToJson(eventParams).Replace("\"", "\\\""));
        AndroidJavaClass logClass = Singleton<JavaObjectContainer>.Instance.Statistic;
        // The outer dictionary is serialized in turn and sent as a custom event under
        // native_action_vr.
        logClass.CallStatic("logCustomEvent", "native_action_vr", JsonMapper.ToJson(unifyparams));
    }
    #endregion

    #region 安谱埋点

    /// <summary>
    /// 播放开始
    /// </summary>
    public void AmberPlayStart(string amberJson)
    {
        AndroidJavaClass logClass = Singleton<JavaObjectContainer>.Instance.Statistic;
        // Each Amber method sends a fixed event name together with the caller's JSON to the same
        // Java method.
        logClass.CallStatic("logAmberEvet", "play_start", amberJson);
    }

    /// <summary>
    /// 播放错误事件（播放器出现错误）
    /// </summary>
    /// <param name="amberJson"></param>
    public void AmberPlayError(string amberJson)
    {
        AndroidJavaClass logClass = Singleton<JavaObjectContainer>.Instance.Statistic;
        logClass.CallStatic("logAmberEvet", "play_error", amberJson);
    }

    /// <summary>
    /// 自然缓冲事件
    /// </summary>
    /// <param name="amberJson"></param>
    public void AmberNatureBuffer(string amberJson)
    {
        AndroidJavaClass logClass = Singleton<JavaObjectContainer>.Instance.Statistic;
        logClass.CallStatic("logAmberEvet", "nature_buffer", amberJson);
    }

    /// <summary>
    /// 播放结束
    /// </summary>
    /// <param name="amberJson"></param>
    public void AmberPlayEnd(string amberJson)
    {
        AndroidJavaClass logClass = Singleton<JavaObjectContainer>.Instance.Statistic;
        logClass.CallStatic("logAmberEvet", "play_end", amberJson);
    }

    /// <summary>
    /// 播放进行中
    /// </summary>
    /// <param name="amberJson"></param>
    public void AmberPlaying(string amberJson)
    {
        AndroidJavaClass logClass = Singleton<JavaObjectContainer>.Instance.Statistic;
        // The event name sent while playing is video_load.
        logClass.CallStatic("logAmberEvet", "video_load", amberJson);
    }

    /// <summary>
    /// 视频角度改变
    /// </summary>
    /// <param name="amberJson"></param>
    public void AmberChangeAngele(string amberJson)
    {
        AndroidJavaClass logClass = Singleton<JavaObjectContainer>.Instance.Statistic;
        logClass.CallStatic("logAmberEvet", "angle_change", amberJson);
    }
    #endregion

    #region 质量访问率事件标准
    /// <summary>
    /// SQM质量统计
    /// </summary>
    /// <param name="dic"></param>
    public void SQMEventTracking(Dictionary<string, string> dic)
    {
        // An empty dictionary serializes to {} and is still sent.
        string json = JsonMapper.ToJson(dic);
        Debug.LogError("SQMEventTracking: " + json);
        AndroidJavaClass logClass = Singleton<JavaObjectContainer>.Instance.Statistic;
        logClass.CallStatic("logQualityEvent", json);
    }
    #endregion

    public T StartRecordStatisticEvent<T, Y>(string key)
        where T : AbstractNormalStatistics<Y>
        where Y : AbstractStatisticData
    {
        // Unknown keys return null instead of throwing, so callers must check the result before
        // passing it to UploadStatisticEvent.
        if (!statisticTypeDic.ContainsKey(key))
        {
            return null;
        }

        // Creates the mapped type through its parameterless constructor; the as cast gives null
        // when that type is not a T.
        return Activator.CreateInstance(statisticTypeDic[key]) as T;
    }

    public void UploadStatisticEvent<T, Y>(T statisticObj, Y uploadData)
       where T : AbstractNormalStatistics<Y>
       where Y : AbstractStatisticData
    {
        // All work is left to the statistic object; a null statisticObj, such as one returned for
        // an unknown key, throws here.
        statisticObj.Upload(uploadData);
    }

    public void OnGetHostIP(AbstractMessage message)
    {
        if (message.messageName == "ON_GET_HOSTIP_CALLBACK")
        {
            // The message carries both the resolved address and the callback, so the reply reaches
            // whoever dispatched it and this class keeps no state for it.
            GetHostIpMessage m = message as GetHostIpMessage;
            var ip = m.ipAddress;
            m.onGetHostIPCallback?.Invoke(ip);
        }
    }

    public void OnGetWANIP(AbstractMessage message)
    {
        if (message.messageName == "ON_GET_WANIP_CALLBACK")
        {
            // Same pattern as OnGetHostIP, applied to the WAN address.
            GetWANIpMessage m = message as GetWANIpMessage;
            var ip = m.ipAddress;
            m.onGetWANIPCallback?.Invoke(ip);
        }
    }
}
