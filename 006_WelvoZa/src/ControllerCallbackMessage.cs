using IxvoRa.Class;

/// <summary>
/// Posted when the controller's back key is pressed on the home window.
/// </summary>
public class ControllerCallbackMessage : AbstractNotificationMessage
{
    public ControllerCallbackMessage()
    {
        this.messageName = "NoloC1Controller_Callback_result";
    }
}
