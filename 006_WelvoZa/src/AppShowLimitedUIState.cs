/// <summary>
/// 应用详情页售卖状态: 限时免费, 使用免费下载面板(State[1])
/// </summary>
public class AppShowLimitedUIState : IState<DetailsWindow>
{
    public DetailsWindow StateReference { get; set; }

    public void OnStateEnter()
    {
        // This shares the free panel State[1] with the free and VIP states; only the label text
        // marks it as limited.
        StateReference.State[1].SetActive(true);
        StateReference.FreePrice.text = "限时免费";
    }

    public void OnStateExit()
    {
        // Exit hides the shared panel, and the next sale state's Enter shows whatever it needs.
        StateReference.State[1].SetActive(false);
    }

    public void OnStateBreathe()
    {
    }
}
