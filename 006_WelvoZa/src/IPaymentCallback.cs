/// <summary>
/// 原生支付结果回调：支付成功、取消或失败时按支付方式通知调用方。
/// </summary>
public interface IPaymentCallback
{
    void OnPaySuccess(PaymentBusiness.PaymentWay paymentWay);

    void OnPayCancelled(PaymentBusiness.PaymentWay paymentWay);

    /// <summary>
    /// Only failure carries an error code and message; success and cancellation report just the
    /// payment way.
    /// </summary>
    void OnPayFailed(PaymentBusiness.PaymentWay paymentWay, string errorCode, string errorMsg);
}
