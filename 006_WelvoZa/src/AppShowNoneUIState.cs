/// <summary>
/// 应用详情页售卖状态: 无。进入时把详情页的状态面板、进度和按钮恢复默认
/// </summary>
public class AppShowNoneUIState : IState<DetailsWindow>
{
    public DetailsWindow StateReference { get; set; }

    public void OnStateEnter()
    {
        // The window does the reset; Exit is empty, so later states start from that default.
        StateReference.ShowUiDefault();
    }

    public void OnStateExit()
    {
    }

    public void OnStateBreathe()
    {
    }
}
