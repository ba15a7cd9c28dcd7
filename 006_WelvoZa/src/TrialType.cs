/// <summary>
/// 试看类型：无、用券、会员、特权。
/// </summary>
public enum TrialType
{
    none,
    ticket,
    vip,
    privilege
}
