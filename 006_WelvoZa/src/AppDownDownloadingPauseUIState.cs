/// <summary>
/// 应用详情页下载状态: 下载暂停(State[2]), 显示继续按钮
/// </summary>
public class AppDownDownloadingPauseUIState : IState<DetailsWindow>
{
    public DetailsWindow StateReference { get; set; }

    public void OnStateEnter()
    {
        // State[2] is shared with the downloading state; the two differ only in which of the pause
        // and continue buttons shows.
        StateReference.State[2].SetActive(true);
        StateReference.PausDownloadingButton.SetActive(false);
        StateReference.ContinueDownloadingButton.SetActive(true);
        StateReference.DownStateText.text = "已暂停";
    }

    public void OnStateExit()
    {
        // Exit hides only the panel and leaves the button toggles for the next state's Enter to
        // set.
        StateReference.State[2].SetActive(false);
    }

    public void OnStateBreathe()
    {
    }
}
