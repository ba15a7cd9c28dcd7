/// <summary>
/// 客户端启动统计参数
/// </summary>
public class AppLaunchStatisticData : AbstractStatisticData
    {
    /// <summary>
    /// All fields are strings, including login, which holds "0" or "1".
    /// </summary>
    public string eventTime;
    /// <summary>
    /// 版本信息如A 版本为1.0.1，B版本为1.0.2
    /// </summary>
    public string launcherVersion;
    /// <summary>
    /// //用户mac地址xx-xx-xx-xx-xx-xx格式
    /// </summary>
    public string deviceNum;
    /// <summary>
    /// 用户登录状态:0代表未登录;1代表已登录
    /// </summary>
    public string login;
    /// <summary>
    /// 用户手机号码登录了传，未登录传0 ，格式如19800000000
    /// </summary>
    public string phoneNum;

}
