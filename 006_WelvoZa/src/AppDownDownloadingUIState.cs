/// <summary>
/// 应用详情页下载状态: 下载中(State[2]), 显示暂停按钮
/// </summary>
public class AppDownDownloadingUIState : IState<DetailsWindow>
{
    public DetailsWindow StateReference { get; set; }

    public void OnStateEnter()
    {
        // This uses the same State[2] panel as the paused state, with the pause and continue
        // buttons the other way round.
        StateReference.State[2].SetActive(true);
        StateReference.PausDownloadingButton.SetActive(true);
        StateReference.ContinueDownloadingButton.SetActive(false);
    }

    /// <summary>
    /// Enter never writes DownStateText; only the paused state sets it, to "已暂停".
    /// </summary>
    public void OnStateExit()
    {
        StateReference.State[2].SetActive(false);
    }

    public void OnStateBreathe()
    {
    }
}
