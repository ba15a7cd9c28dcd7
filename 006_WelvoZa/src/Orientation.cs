/// <summary>
/// Direction in which a paged panel lays out the cards of one page.
/// </summary>
public enum Orientation
{
    Horizontal,
    Vertical
}
