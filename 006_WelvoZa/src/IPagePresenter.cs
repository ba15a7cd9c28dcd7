/// <summary>
/// A view that shows one lego page; the components inside read its args and page view tag.
/// </summary>
public interface IPagePresenter
{
    Bundle Args { get; }

    int PvTag();
}
