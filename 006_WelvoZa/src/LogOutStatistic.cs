/*
 * Reports a logout to the Amber channel. The inherited data is copied into an
 * AmberStatisticLoginData and sent as JSON to logAmberEvet under user_quit.
 */
using UnityEngine;
using IxvoRa.Class;

/// <summary>
/// 登出统计数据类
/// </summary>
public class LogOutStatistic : AbstractQualityStatistics<LoginStatisticData>
{
    /// <summary>
    /// 开始记录（需要用）
    /// </summary>
    /// <returns></returns>
    public override AbstractQualityStatistics<LoginStatisticData> StartRecord()
    {
        // Returns the instance and does nothing else, so callers can still chain on the result.
        return this;
    }

    public override void Upload(LoginStatisticData uploadData)
    {
        base.Upload(uploadData);
        data.timestamp = CommonUtils.GetTimeStampMiliseconds().ToString();

        // data.account fills both account and phone_number.
        AmberStatisticLoginData UploadData = new AmberStatisticLoginData()
        {
            account = data.account,
            account_type = data.Logintype,
            phone_number = data.account,
            result_code = data.result
        };

        string str = JsonUtility.ToJson(UploadData);
        Debug.LogError("Logout StatisticData");
        Singleton<JavaObjectContainer>.Instance.Statistic.CallStatic("logAmberEvet", "user_quit", str);
    }
}
