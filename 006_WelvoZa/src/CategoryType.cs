/// <summary>
/// Which category list a channel business is paging: the first level is cut from the cached list,
/// the others are asked from the server page by page.
/// </summary>
public enum CategoryType
{
    FirstLevel,
    SecondLevel,
    Stars,
}
