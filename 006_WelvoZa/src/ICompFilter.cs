/// <summary>
/// Tells the page parser to leave a component out; true means drop it.
/// </summary>
public interface ICompFilter
{
    bool Filter(ComponentModel compData);
}
