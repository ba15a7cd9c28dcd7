/// <summary>
/// 画面模式；值为设置菜单中选项的位置
/// </summary>
public enum VideoPictureSet
{
    Auto,
    OverallView,
    HalfView,
    normal,
}
