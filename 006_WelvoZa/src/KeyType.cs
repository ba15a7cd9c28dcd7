/// <summary>
/// 键盘按键类型
/// </summary>
public enum KeyType
{
    normal,
    CapsLock,
    Enter,
    Back,
}
