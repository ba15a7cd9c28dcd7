using IxvoRa.Class;

/// <summary>
/// A share is about to take a screenshot: the player pauses first.
/// </summary>
public class PausePlayerBeforShareMessage : AbstractNotificationMessage
{
    public PausePlayerBeforShareMessage()
    {
        this.messageName = "pause_player_before_share";
    }
}
