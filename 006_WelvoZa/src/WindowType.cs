/// <summary>
/// 组件所在窗口的类型
/// </summary>
public enum WindowType
{
    COMMON,
}
