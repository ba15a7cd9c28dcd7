/*
 * Wraps a native sign-in result as a message named login_callback_message, keeping both values as
 * the raw strings passed in.
 */
using IxvoRa.Class;

/// <summary>
/// 原生登录的结果: userInfo 为用户信息 JSON，isSuccess 为原生传回的结果串
/// </summary>
public class LoginCallbaclMessage : AbstractNotificationMessage
{
    public string userInfo;
    public string isSuccess;

    public LoginCallbaclMessage(string userInfo, string isSuccess)
    {
        this.messageName = "login_callback_message";
        this.userInfo = userInfo;
        this.isSuccess = isSuccess;
    }
}
