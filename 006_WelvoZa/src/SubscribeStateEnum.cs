/// <summary>
/// 订阅界面状态。
/// </summary>
public enum SubscribeStateEnum
{
    /// <summary>
    /// None is value 0, the state of an unset field of this type.
    /// </summary>
    None,
    NeedSubscribe,
    NeedPaySubscribe,
    SubscribeSucceed,
    SubscribeFailed
}
