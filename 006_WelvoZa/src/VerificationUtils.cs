/// <summary>
/// 参数校验
/// </summary>
public static class VerificationUtils
{
    /// <summary>
    /// True for a null or empty string (e.g. a page id that was not handed over).
    /// </summary>
    public static bool IsNullOrEmpty(string value)
    {
        return string.IsNullOrEmpty(value);
    }
}
