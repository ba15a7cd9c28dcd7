/// <summary>
/// 应用详情页下载状态: 无, 隐藏下载、打开与更新面板
/// </summary>
public class AppDownNoneUIState : IState<DetailsWindow>
{
    public DetailsWindow StateReference { get; set; }

    public void OnStateEnter()
    {
        // Counting starts at 2 so the sale panels State[0] and State[1], which the show-state
        // machine owns, are left as they are.
        for (int i = 2; i < StateReference.State.Length; i++)
        {
            StateReference.State[i].SetActive(false);
        }
    }

    public void OnStateExit()
    {
    }

    public void OnStateBreathe()
    {
    }
}
