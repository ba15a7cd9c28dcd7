/*
 * Wraps the share outcome and platform into a notification named share_callback_result, keeping
 * both as strings without parsing them.
 */
using IxvoRa.Class;

/// <summary>
/// 原生分享的结果: isSuccess 为原生传回的数字串，platformType 为分享平台
/// </summary>
public class ShareCallbackMessage : AbstractNotificationMessage
{
    public string isSuccess;
    public string platformType;

    public ShareCallbackMessage(string isSuccess, string platformType)
    {
        this.messageName = "share_callback_result";
        this.isSuccess = isSuccess;
        this.platformType = platformType;
    }
}
