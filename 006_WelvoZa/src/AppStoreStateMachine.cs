/// <summary>
/// 应用市场界面状态机。
/// </summary>
public class AppStoreStateMachine : StateMachineBase<AppStoreWindow, AppStoreStateEnum>
{
    /// <summary>
    /// 构造函数。
    /// </summary>
    public AppStoreStateMachine()
    {

    }
}
