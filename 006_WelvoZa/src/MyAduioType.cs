/// <summary>
/// 界面音效
/// </summary>
public enum MyAduioType
{
    Enter,
    ClickUp,
    Swipe,
}
