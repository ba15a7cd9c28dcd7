/*
 * Reports picture download time. Milliseconds since recording started go into loadTime, then
 * account and a second-precision timestamp are added before the record is sent to logQualityEvent.
 */
using System;
using UnityEngine;
using IxvoRa.Class;

/// <summary>
/// 图片下载速度统计类
/// </summary>
public class PictureDownloadSpeedQualityStatistic : AbstractQualityStatistics<PictureDownloadSpeedStatisticData>
{
    public override void Upload(PictureDownloadSpeedStatisticData uploadData)
    {
        base.Upload(uploadData);

        TimeSpan intervalTime = DateTime.Now - startRecordTime;
        int clickInterval = (int)intervalTime.TotalMilliseconds;
        data.loadTime = clickInterval.ToString();
        
        LoginBusiness loginBusiness = Singleton<BusinessManager>.Instance.GetBusiness<LoginBusiness>(BusinessName.LoginBusiness);

        // A logged-in user reports the mobile number from the secondary token; otherwise account
        // is an empty string.
        data.account = loginBusiness.IsLogin ? loginBusiness.SecondaryToken.userInfo.mobile : string.Empty;
        data.timestamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        string str = JsonUtility.ToJson(data);
        Singleton<JavaObjectContainer>.Instance.Statistic.CallStatic("logQualityEvent", str);
    }
}
