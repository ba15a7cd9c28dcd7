/// <summary>
/// iOS 支付类型：解锁单片或其他（会员等）。
/// </summary>
public enum IOSPayType
{
    OTHER,
    UNLOCK
}
