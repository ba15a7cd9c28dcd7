/*
 * Notification message named pay_callback_message that carries whether the payment succeeded.
 */
using IxvoRa.Class;

/// <summary>
/// 支付结果
/// </summary>
public class PayCallbaclMessage : AbstractNotificationMessage
{
    public bool isSuccess;

    public PayCallbaclMessage(bool isSuccess)
    {
        this.messageName = "pay_callback_message";
        this.isSuccess = isSuccess;
    }
}
