/*
 * Reports the time taken to fetch the play URL since recording started, together with account and
 * timestamp, and sends it to logQualityEvent synchronously.
 */
using UnityEngine;
using System;
using IxvoRa.Class;

/// <summary>
/// 获取播放地址统计类
/// </summary>
public class GetPlayUrlQualityStatistic : AbstractQualityStatistics<GetPlayUrlStatisticData>
{
    public override void Upload(GetPlayUrlStatisticData uploadData)
    {
        base.Upload(uploadData);

        TimeSpan intervalTime = DateTime.Now - startRecordTime;
        int clickInterval = (int)intervalTime.TotalMilliseconds;
        data.loadTime = clickInterval.ToString();

        LoginBusiness loginBusiness = Singleton<BusinessManager>.Instance.GetBusiness<LoginBusiness>(BusinessName.LoginBusiness);

        data.account = loginBusiness.IsLogin ? loginBusiness.SecondaryToken.userInfo.mobile : string.Empty;

        // DateTime.Now is already local time, so ToLocalTime leaves it unchanged. ToString then
        // uses the current culture's default format rather than a fixed pattern.
        data.timestamp = DateTime.Now.ToLocalTime().ToString();
        string str = JsonUtility.ToJson(data);

        Singleton<JavaObjectContainer>.Instance.Statistic.CallStatic("logQualityEvent", str);
    }
}
