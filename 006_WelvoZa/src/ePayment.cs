/// <summary>
/// 支付界面状态（PaymentCompanet 的状态机用）。
/// </summary>
public enum ePayment
{
    Init,
    CreateOrder,
    WaittingResult,
    ShowResult,
    Unkonw
}
