/// <summary>
/// 触摸类型
/// </summary>
public enum TriggerType
{
    None,
}
