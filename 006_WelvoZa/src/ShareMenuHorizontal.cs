/// <summary>
/// Adds no members, so it behaves exactly as BaseShareMenu.
/// </summary>
public class ShareMenuHorizontal : BaseShareMenu
{
}
