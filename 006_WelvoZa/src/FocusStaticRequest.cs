public class FocusStaticRequest
{
    /// <summary>
    /// 省份编码
    /// </summary>
    public string provinceCode;
    /// <summary>
    /// 用户在iTV系统的ID,即UUID
    /// </summary>
    public string userId;
    /// <summary>
    /// 手机号码,可为空
    /// </summary>
    public string mobile;

}
