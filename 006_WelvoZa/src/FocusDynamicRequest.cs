public class FocusDynamicRequest
{
    /// <summary>
    /// 省份eg：HN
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
