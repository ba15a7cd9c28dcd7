/// <summary>
/// 应用详情页售卖状态: 免费下载(State[1])
/// </summary>
public class AppShowFreeUIState : IState<DetailsWindow>
{
    public DetailsWindow StateReference { get; set; }

    public void OnStateEnter()
    {
        // State[1] is shared by the free, limited and VIP states; only the FreePrice label differs
        // between them.
        StateReference.State[1].SetActive(true);
        StateReference.FreePrice.text = "免费";
    }

    public void OnStateExit()
    {
        // Exit hides the shared panel, so the next sale state must show it again.
        StateReference.State[1].SetActive(false);
    }

    public void OnStateBreathe()
    {
    }
}
