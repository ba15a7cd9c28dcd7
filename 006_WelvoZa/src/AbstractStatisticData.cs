/// <summary>
/// 统计数据基类
/// </summary>
public abstract class AbstractStatisticData
{
    /// <summary>
    /// Protected, so only subclasses create instances; the class has no fields of its own.
    /// </summary>
    protected AbstractStatisticData() { }
}
