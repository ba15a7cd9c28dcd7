using System;

/// <summary>
/// loginType defaults to "1" unless the caller overwrites it.
/// </summary>
[System.Serializable]
public class LormeroStatisticLoginData
{
    /// <summary>
    /// 用户ID
    /// </summary>
    public string userId;

    /// <summary>
    /// 账号名称
    /// </summary>
    public string accountName;

    /// <summary>
    /// 账号类型
    /// </summary>
    public string accountType;

    /// <summary>
    /// 登陆类型 默认1
    /// </summary>
    public string loginType = "1";

}
