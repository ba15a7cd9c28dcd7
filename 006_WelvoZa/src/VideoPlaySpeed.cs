/// <summary>
/// 倍速档位, 按菜单顺序(菜单项下标即数值)
/// </summary>
public enum VideoPlaySpeed
{
    Half,
    One,
    OneAndHalf,
    Two,
}
