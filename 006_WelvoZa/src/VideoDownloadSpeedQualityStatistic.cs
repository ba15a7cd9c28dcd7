/*
 * Reports video download time. Elapsed milliseconds since recording started go into downloadTime,
 * channel, account and time are filled in, and playTime is fixed at 0. The record is sent to
 * logQualityEvent inside the local IP callback.
 */
using System;
using UnityEngine;
using IxvoRa.Class;

/// <summary>
/// 视频下载速度统计类
/// </summary>
public class VideoDownloadSpeedQualityStatistic : AbstractQualityStatistics<VideoDownloadSpeedStatisticData>
{
    public override void Upload(VideoDownloadSpeedStatisticData uploadData)
    {
        base.Upload(uploadData);

        TimeSpan intervalTime = DateTime.Now - startRecordTime;
        int clickInterval = (int)intervalTime.TotalMilliseconds;
        data.downloadTime = clickInterval.ToString();
        data.channelID = Singleton<SDKEnvironment>.Instance.GetSettingsEnvironment().GetChannelId();

        //只取cache，肯定是0
        data.playTime = "0";

        LoginBusiness loginBusiness = Singleton<BusinessManager>.Instance.GetBusiness<LoginBusiness>(BusinessName.LoginBusiness);

        data.account = loginBusiness.IsLogin ? loginBusiness.SecondaryToken.userInfo.mobile : string.Empty;
        data.timestamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

        //异步获取ip
        CommonUtils.GetLocalIP((dns) =>
        {
            data.localDns = dns;
            string str = JsonUtility.ToJson(data);
            Singleton<JavaObjectContainer>.Instance.Statistic.CallStatic("logQualityEvent", str);
        });
    }
}
