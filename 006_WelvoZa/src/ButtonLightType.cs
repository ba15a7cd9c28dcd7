/// <summary>
/// Highlight state of a cloud button while the pointer is on it.
/// </summary>
public enum ButtonLightType
{
    ShowHightLight,
    HideHighLight,
}
