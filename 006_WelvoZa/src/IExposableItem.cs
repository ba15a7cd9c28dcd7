/// <summary>
/// A list item that reports its data as seen for the given page view.
/// </summary>
public interface IExposableItem
{
    void Expose(int pvTag);
}
