/// <summary>
/// 应用市场未就绪状态：窗口刚打开或刷新，等待类型列表与精选页检查完成，不做跳转。
/// </summary>
public class AppStoreNotreadyState : IState<AppStoreWindow>
{
    public AppStoreWindow StateReference
    {
        get; set;
    }

    public void OnStateEnter()
    {
    }

    public void OnStateExit()
    {
    }

    /// <summary>
    /// It does nothing on each tick and never leaves by itself; another caller must move the window
    /// out of this state.
    /// </summary>
    public void OnStateBreathe()
    {
    }
}
