using LoginComponentStateEnum = LoginWindowStateEnum;

/// <summary>
/// 登录组件状态机。
/// </summary>
public class LoginComponentStateMachine : StateMachineBase<LoginComponent, LoginComponentStateEnum>
{
}
