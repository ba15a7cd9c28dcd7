/// <summary>
/// 应用详情页订购结果状态。
/// </summary>
public enum AppResponseUIStateEnum
{
    /// <summary>
    /// none is the first member, so it has the default value 0.
    /// </summary>
    none,
    close,
    unordered,
    intheorder,
    ordersuccess,
    orderfail,
    gotten
}
