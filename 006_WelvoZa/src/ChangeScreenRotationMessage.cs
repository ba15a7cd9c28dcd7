using IxvoRa.Class;

/// <summary>
/// 请求屏幕方向改变: rotation 为方向代码 (0 平面, 1 竖屏, 2 头显, 3 近眼)
/// </summary>
public class ChangeScreenRotationMessage : AbstractNotificationMessage
{
    public int rotation;

    public ChangeScreenRotationMessage(int rotation)
    {
        this.messageName = "change_screen_rotation";
        this.rotation = rotation;
    }
}
