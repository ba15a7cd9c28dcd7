/// <summary>
/// 应用详情页售卖状态: 关闭(已安装或已有下载任务), 隐藏购买和免费下载面板
/// </summary>
public class AppShowCloseUIState : IState<DetailsWindow>
{
    public DetailsWindow StateReference { get; set; }

    public void OnStateEnter()
    {
        // Both sale panels are hidden at once; since Exit is empty, the next state's Enter decides
        // what shows again.
        StateReference.State[0].SetActive(false);
        StateReference.State[1].SetActive(false);
    }

    public void OnStateExit()
    {
    }

    public void OnStateBreathe()
    {
    }
}
