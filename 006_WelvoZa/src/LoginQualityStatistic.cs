/*
 * Reports a login twice. An AmberStatisticLoginData copy goes to logAmberEvet as user_login. The
 * full LoginStatisticData, with time, channel and client ids added, goes to logQualityEvent.
 */
using UnityEngine;
using System;
using IxvoRa.Class;

/// <summary>
/// 登陆统计数据类
/// </summary>
public class LoginQualityStatistic : AbstractQualityStatistics<LoginStatisticData>
{
    /// <summary>
    /// 开始记录（需要用）
    /// </summary>
    /// <returns></returns>
    public override AbstractQualityStatistics<LoginStatisticData> StartRecord()
    {
        return this;
    }

    public override void Upload(LoginStatisticData uploadData)
    {
        base.Upload(uploadData);

        data.timestamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

        AmberStatisticLoginData UploadData = new AmberStatisticLoginData()
        {
            account = data.account,
            account_type = data.Logintype,
            phone_number = data.account,
            result_code = data.result
        };

        // This runs before channelID and clientID are set; the Amber record has no such fields, so
        // the order does not affect it.
        string str = JsonUtility.ToJson(UploadData);

        data.channelID = Singleton<SDKEnvironment>.Instance.GetSettingsEnvironment().GetChannelId();
        data.clientID = GlobalConstant.CLIEND_ID;

        // This second serialization runs after the ids are filled in, so the quality payload
        // includes them.
        string jsonstr = JsonUtility.ToJson(data);
        Debug.LogError("Login StatisticData");
        Singleton<JavaObjectContainer>.Instance.Statistic.CallStatic("logAmberEvet", "user_login", str);
        Singleton<JavaObjectContainer>.Instance.Statistic.CallStatic("logQualityEvent", jsonstr);
    }
}
