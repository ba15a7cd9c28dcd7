/// <summary>
/// 持有所属对象的引用
/// </summary>
public interface IReference<T>
{
    T Reference { get; set; }
}
