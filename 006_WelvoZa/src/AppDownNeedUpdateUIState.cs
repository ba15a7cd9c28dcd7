/// <summary>
/// 应用详情页下载状态: 可更新(State[4]), 显示更新按钮
/// </summary>
public class AppDownNeedUpdateUIState : IState<DetailsWindow>
{
    public DetailsWindow StateReference { get; set; }

    public void OnStateEnter()
    {
        // State[4] is also used by the update-paused state, so entering here shows Update again
        // and hides Continue-update.
        StateReference.State[4].SetActive(true);
        StateReference.UpdateButton.SetActive(true);
        StateReference.ContinueUpdateDownloadingButton.SetActive(false);
    }

    public void OnStateExit()
    {
        // Exit hides the panel and leaves both buttons as they are.
        StateReference.State[4].SetActive(false);
    }

    public void OnStateBreathe()
    {
    }
}
