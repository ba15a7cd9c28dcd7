/// <summary>
/// 应用详情页下载状态: 下载完成可打开(State[3])
/// </summary>
public class AppDownFinishUIState : IState<DetailsWindow>
{
    public DetailsWindow StateReference { get; set; }

    public void OnStateEnter()
    {
        // State[3] is shared with the installed state; this one shows CanOpenButton and that one
        // shows OpenButton.
        StateReference.State[3].SetActive(true);
        StateReference.CanOpenButton.SetActive(true);
    }

    public void OnStateExit()
    {
        // Exit hides the panel but leaves CanOpenButton active.
        StateReference.State[3].SetActive(false);
    }

    public void OnStateBreathe()
    {
    }
}
