/// <summary>
/// Whether a cloud button is shown or hidden.
/// </summary>
public enum ButtonShowType
{
    Show,
    Hide,
}
