using IxvoRa.Class;

/// <summary>
/// 弹出 Toast: 显示 text，持续 time 秒
/// </summary>
public class PopToastTipsMessage : AbstractNotificationMessage
{
    public string text;
    public float time;

    public PopToastTipsMessage(string text, float time)
    {
        this.messageName = "pop_toast_tips";
        this.text = text;
        this.time = time;
    }
}
