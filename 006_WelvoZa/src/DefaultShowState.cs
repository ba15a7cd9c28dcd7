/*
 * As the purchase history window's default state, hides the pre-unsubscribe, unsubscribe and
 * success panels on entry. StateReference must be set first; the other hooks do nothing.
 */
using PurchaseHistoryWindow = MGP_CardBoard.Window.PurchaseHistoryWindow;

/// <summary>
/// 购买记录默认状态：只显示列表，关闭退订相关的弹窗。
/// </summary>
public class DefaultShowState : IState<PurchaseHistoryWindow>
{
    public PurchaseHistoryWindow StateReference { get; set; }

    public void OnStateEnter()
    {
        StateReference.MemberPreUnsubscribeRoot.SetActive(false);
        StateReference.MemberUnsubscribeRoot.SetActive(false);
        StateReference.UnsubscribeSucceed.SetActive(false);
    }

    public void OnStateExit()
    {
    }

    public void OnStateBreathe()
    {
    }
}
