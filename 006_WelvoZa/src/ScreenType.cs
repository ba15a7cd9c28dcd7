/// <summary>
/// 播放界面的屏幕方向；None 表示尚未设置
/// </summary>
public enum ScreenType
{
    None,
    Horizontal,
    Vertical,
}
