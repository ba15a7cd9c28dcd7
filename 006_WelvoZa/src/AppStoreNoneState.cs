/// <summary>
/// 应用市场空闲状态：跳转已处理完，不再做任何事。
/// </summary>
public class AppStoreNoneState : IState<AppStoreWindow>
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
    /// Breathe does nothing, so the window stays in this state until another caller changes it.
    /// </summary>
    public void OnStateBreathe()
    {
    }
}
