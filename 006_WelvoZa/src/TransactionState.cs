/// <summary>
/// iOS 内购交易状态，随反向订单上报（按名称）。
/// </summary>
public enum TransactionState
{
    SKPaymentTransactionStatePurchasing,
    SKPaymentTransactionStatePurchased,
    SKPaymentTransactionStateFailed
}
