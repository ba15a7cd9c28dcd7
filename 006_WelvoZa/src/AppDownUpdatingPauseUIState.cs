/// <summary>
/// 应用详情页下载状态: 更新暂停, 可更新面板(State[4])上显示继续更新按钮
/// </summary>
public class AppDownUpdatingPauseUIState : IState<DetailsWindow>
{
    public DetailsWindow StateReference { get; set; }

    public void OnStateEnter()
    {
        // This reuses the need-update panel State[4], swapping the Update button for
        // Continue-update and marking the status text as paused.
        StateReference.State[4].SetActive(true);
        StateReference.UpdateButton.SetActive(false);
        StateReference.ContinueUpdateDownloadingButton.SetActive(true);
        StateReference.UpdateDownStateText.text = "已暂停";
    }

    public void OnStateExit()
    {
        // Exit does not hide the continue button; the need-update state's Enter hides it again.
        StateReference.State[4].SetActive(false);
    }

    public void OnStateBreathe()
    {
    }
}
