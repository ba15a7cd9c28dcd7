/// <summary>
/// 应用详情页下载状态: 未安装, 由售卖状态的面板提供下载入口
/// </summary>
public class AppDownUninstalledUIState : IState<DetailsWindow>
{
    public DetailsWindow StateReference { get; set; }

    public void OnStateEnter()
    {
        // Only the open and update panels are hidden; State[2] and the sale panels stay as the
        // earlier states left them.
        StateReference.State[3].SetActive(false);
        StateReference.State[4].SetActive(false);
    }

    public void OnStateExit()
    {
    }

    public void OnStateBreathe()
    {
    }
}
