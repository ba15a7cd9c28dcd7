/// <summary>
/// 计费回调给应用的开始/结束通知状态码（与 SDK 的结果状态码区分）。
/// </summary>
public class PayReultStatusCode
{
    public const string NOTIFY_PAY_START_TYPE = "NOTIFY_PAY_START_TYPE";
    public const string NOTIFY_PAY_END_TYPE = "NOTIFY_PAY_END_TYPE";
}
