/// <summary>
/// 应用详情页下载/安装状态机。
/// </summary>
public class AppDownUIStateMachine : StateMachineBase<DetailsWindow, AppDownUIStateEnum>
{
    /// <summary>
    /// 构造函数。
    /// </summary>
    public AppDownUIStateMachine()
    {

    }
}
