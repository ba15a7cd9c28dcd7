/// <summary>
/// 应用详情页下载状态: 更新中(State[5]), 显示暂停更新按钮
/// </summary>
public class AppDownUpdatingUIState : IState<DetailsWindow>
{
    public DetailsWindow StateReference { get; set; }

    public void OnStateEnter()
    {
        // Updating has its own panel, State[5], while downloading shares State[2] between running
        // and paused.
        StateReference.State[5].SetActive(true);
        StateReference.PausUpdateDownloadingButton.SetActive(true);
    }

    public void OnStateExit()
    {
        // Exit leaves PausUpdateDownloadingButton active.
        StateReference.State[5].SetActive(false);
    }

    public void OnStateBreathe()
    {
    }
}
