using IxvoRa.Class;

/// <summary>
/// 播放界面方向改变: IsPortrait 为 true 时竖屏
/// </summary>
public class ChangeMoiveUIDirectionMessage : AbstractNotificationMessage
{
    public bool IsPortrait;

    public ChangeMoiveUIDirectionMessage(bool isPortrait)
    {
        this.messageName = "change_moive_ui_direction";
        this.IsPortrait = isPortrait;
    }
}
