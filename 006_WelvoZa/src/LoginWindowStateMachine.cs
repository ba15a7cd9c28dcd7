/// <summary>
/// 登陆界面状态机。
/// </summary>
public class LoginWindowStateMachine : StateMachineBase<LoginWindow, LoginWindowStateEnum>
{
    /// <summary>
    /// 构造函数。
    /// </summary>
    public LoginWindowStateMachine()
    {
        
    }
}
