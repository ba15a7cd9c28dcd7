/*
 * Reports how long fetching programme details took. It measures the time elapsed since recording
 * started and fills in account, time, client and channel ids. It sends the record to
 * logQualityEvent once the local IP callback arrives.
 */
using System;
using UnityEngine;
using IxvoRa.Class;

/// <summary>
/// 点播/回放获取节目信息统计类
/// </summary>
public class GetContentInfoQualityStatistic : AbstractQualityStatistics<ContentInfoStatisticData>
{
    public override void Upload(ContentInfoStatisticData uploadData)
    {
        base.Upload(uploadData);

        TimeSpan intervalTime = DateTime.Now - startRecordTime;
        // Elapsed milliseconds are truncated to int; for example, 1.2345 s after startRecordTime
        // gives "1234".
        int clickInterval = (int)intervalTime.TotalMilliseconds;
        data.loadTime = clickInterval.ToString();
        
        LoginBusiness loginBusiness = Singleton<BusinessManager>.Instance.GetBusiness<LoginBusiness>(BusinessName.LoginBusiness);

        data.account = loginBusiness.IsLogin ? loginBusiness.SecondaryToken.userInfo.mobile : string.Empty;
        data.timestamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        data.clientID = GlobalConstant.CLIEND_ID;
        data.channelID = Singleton<SDKEnvironment>.Instance.GetSettingsEnvironment().GetChannelId();
        
        //异步获取ip
        CommonUtils.GetLocalIP((dns) =>
        {
            data.localDns = dns;
            string str = JsonUtility.ToJson(data);
            Singleton<JavaObjectContainer>.Instance.Statistic.CallStatic("logQualityEvent", str);
        });
    }
}
