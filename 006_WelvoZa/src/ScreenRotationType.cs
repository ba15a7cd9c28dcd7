/// <summary>
/// 转屏代码 (ChangeScreenRotationMessage.rotation); VR 模式用 2。
/// </summary>
public enum ScreenRotationType
{
    Portrait_UpsideDown = 2,
}
