/*
 * Reports first-frame load delay. Elapsed milliseconds since recording started fill both loadTime
 * and totalLoadTime. Client, channel, network, account and time are then added, and the record
 * goes to logQualityEvent.
 */
using System;
using UnityEngine;
using IxvoRa.Class;

/// <summary>
/// 播放首帧时长统计（首帧加载延迟统计）
/// </summary>
public class StartLoadDelayQualityStatistic : AbstractQualityStatistics<StartLoadDelayStatisticData>
{
    public override void Upload(StartLoadDelayStatisticData uploadData)
    {
        base.Upload(uploadData);

        TimeSpan intervalTime = DateTime.Now - startRecordTime;
        int clickInterval = (int)intervalTime.TotalMilliseconds;
        data.loadTime = clickInterval.ToString();

        // P3统计
        data.totalLoadTime = clickInterval.ToString();

        LoginBusiness loginBusiness = Singleton<BusinessManager>.Instance.GetBusiness<LoginBusiness>(BusinessName.LoginBusiness);

        data.clientID = GlobalConstant.CLIEND_ID;
        data.channelID = Singleton<SDKEnvironment>.Instance.GetSettingsEnvironment().GetChannelId();
        // Only a carrier data connection reports Mobi. Every other state, including no connection,
        // reports Wifi, and the GuangDian value from the field comment is never chosen here.
        data.networkType = Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork ? "Mobi" : "Wifi";
        data.account = loginBusiness.IsLogin ? loginBusiness.SecondaryToken.userInfo.mobile : string.Empty;
        data.timestamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

        //先记录日志
        string str = JsonUtility.ToJson(data);
        Singleton<JavaObjectContainer>.Instance.Statistic.CallStatic("logQualityEvent", str);
    }
}
