/// <summary>
/// A request that carries one page object for the living section.
/// </summary>
public class LivingPageRequest
{
    public PageBase livingPage;
}
