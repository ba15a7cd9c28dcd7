/// <summary>
/// 应用详情页订购响应: 无; 详情页没有订购响应的面板, 此状态只记录当前响应
/// </summary>
public class AppResponseNoneUIState : IState<DetailsWindow>
{
    public DetailsWindow StateReference { get; set; }

    public void OnStateEnter()
    {
    }

    public void OnStateExit()
    {
    }

    public void OnStateBreathe()
    {
    }
}
