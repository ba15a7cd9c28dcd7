/// <summary>
/// 应用详情页订购结果状态机。
/// </summary>
public class AppResponseUIStateMachine : StateMachineBase<DetailsWindow, AppResponseUIStateEnum>
{
    /// <summary>
    /// 构造函数。
    /// </summary>
    public AppResponseUIStateMachine()
    {

    }
}
