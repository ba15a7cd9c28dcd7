/// <summary>
/// 应用详情页下载状态: 已安装且为最新版本, 显示打开(State[3])
/// </summary>
public class AppDownInstalledUIState : IState<DetailsWindow>
{
    public DetailsWindow StateReference { get; set; }

    public void OnStateEnter()
    {
        // State[3] is shared with the finished state; this one shows OpenButton and that one shows
        // CanOpenButton.
        StateReference.State[3].SetActive(true);
        StateReference.OpenButton.SetActive(true);
    }

    public void OnStateExit()
    {
        // Exit hides the panel but leaves OpenButton active.
        StateReference.State[3].SetActive(false);
    }

    public void OnStateBreathe()
    {
    }
}
