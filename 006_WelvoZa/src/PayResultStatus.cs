/// <summary>
/// iOS 内购支付结果状态。
/// </summary>
public enum PayResultStatus
{
    other,
    wait_status,
    success_status,
    fail_status,
    unferch_status
}
