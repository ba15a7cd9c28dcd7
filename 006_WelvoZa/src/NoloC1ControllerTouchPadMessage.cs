using IxvoRa.Class;

/// <summary>
/// Posted when a swipe on the controller's touchpad ends; dirction holds a NoloC1ControllerTouchPad
/// value cast to int.
/// </summary>
public class NoloC1ControllerTouchPadMessage : AbstractNotificationMessage
{
    public NoloC1ControllerTouchPadMessage()
    {
        this.messageName = "NoloC1Controller_TouchPad";
    }
    public int dirction;
}
