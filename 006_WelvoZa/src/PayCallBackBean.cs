/// <summary>
/// 计费结果，在线程间传递给应用回调。
/// </summary>
public class PayCallBackBean
{
    public int resultCode;
    /// <summary>
    /// A text status code, kept apart from the numeric resultCode above.
    /// </summary>
    public string statusCode;
    public string message;
}
