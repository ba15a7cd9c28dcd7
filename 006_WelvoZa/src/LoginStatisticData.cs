using System;

/// <summary>
/// 登陆统计数据类型
/// </summary>
[System.Serializable]
public class LoginStatisticData : AbstractQualityStatisticData
{
    /// <summary>
    /// 登陆手机号
    /// </summary>
    public string account;

    /// <summary>
    /// 开始记录时间
    /// </summary>
    public string timestamp;

    /// <summary>
    /// 登录类型   0快速登录
    /// </summary>
    public string Logintype;

    /// <summary>
    /// 登录取消或者登陆成功的error_code
    /// </summary>
    public string result;

    /// <summary>
    /// 登陆耗时
    /// </summary>
    public string loginDuration;

    /// <summary>
    /// 设备ID，取Mac地址，xx-xx-xx-xx-xx-xx格式
    /// </summary>
    public string clientID;

    /// <summary>
    /// 渠道号
    /// </summary>
    public string channelID;

    /// <summary>
    /// Type "4". The same class carries both login and logout events.
    /// </summary>
    public LoginStatisticData()
    {
        type = "4";
    }
}
