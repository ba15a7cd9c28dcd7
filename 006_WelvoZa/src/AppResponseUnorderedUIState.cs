/// <summary>
/// 应用详情页订购响应: 未订购; 详情页没有订购响应的面板, 此状态只记录当前响应
/// </summary>
public class AppResponseUnorderedUIState : IState<DetailsWindow>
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
