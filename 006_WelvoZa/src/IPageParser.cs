using WelvoZa;

/// <summary>
/// Turns the page layout from the server into the page to show, dropping what is not supported.
/// </summary>
public interface IPageParser
{
    PageModel ParsePage(PageModel pageData);

    T ParsePage<T>(PageModel pageData) where T : PageModel, new();
}
