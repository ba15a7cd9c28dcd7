/// <summary>
/// 应用详情页售卖方式显示状态机。
/// </summary>
public class AppShowUIStateMachine : StateMachineBase<DetailsWindow, AppShowUIStateEnum>
{
    /// <summary>
    /// 构造函数。
    /// </summary>
    public AppShowUIStateMachine()
    {

    }
}
