/// <summary>
/// 购买记录界面状态：默认、会员退订确认、会员已退订。
/// </summary>
public enum PurchaseHistoryState
{
    eDefault,
    eMemberPreUnsubscribe,
    eMemberUnsubscribe
}
