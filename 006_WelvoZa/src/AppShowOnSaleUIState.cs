/// <summary>
/// 应用详情页售卖状态: 付费购买(State[0]), 显示价格
/// </summary>
public class AppShowOnSaleUIState : IState<DetailsWindow>
{
    public DetailsWindow StateReference { get; set; }

    public void OnStateEnter()
    {
        // The response is read only on entry, so a price that changes later is not shown until the
        // state is entered again.
        var response = StateReference.GetCurShowAppResponse();
        StateReference.State[0].SetActive(true);
        // price can be null, and a missing response or price shows "¥0.00"; a price of 12.5 shows
        // "¥12.50".
        StateReference.OnSalePrice.text = string.Format("¥{0}", response != null && response.price != null ? response.price.Value.ToString("0.00") : "0.00");
    }

    public void OnStateExit()
    {
        StateReference.State[0].SetActive(false);
    }

    public void OnStateBreathe()
    {
    }
}
