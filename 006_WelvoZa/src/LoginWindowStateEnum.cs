/// <summary>
/// 登录界面状态: signed in, signing in, reading the user agreement.
/// </summary>
public enum LoginWindowStateEnum
{
    alreadyLogin,
    prepareLogin,
    agreement,
}
