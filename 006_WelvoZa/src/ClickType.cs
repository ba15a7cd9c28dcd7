/// <summary>
/// 点击类型，由 OnPointerClickEvent 根据指针事件分类后传给点击回调。
/// </summary>
public enum ClickType
{
    None,
    Left,
    Right,
    DoubleClick
}
