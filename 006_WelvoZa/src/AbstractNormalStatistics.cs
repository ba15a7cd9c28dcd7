/// <summary>
/// Base for statistics uploaders: Upload keeps the given data in the protected field for
/// subclasses.
/// </summary>
public abstract class AbstractNormalStatistics<T> where T: AbstractStatisticData
{
    protected T data;
    public virtual void Upload(T uploadData)
    {
        data = uploadData;
    }
}
