using IxvoRa.Class;

/// <summary>
/// The native side asks to go back to its own page (the cardboard back action).
/// </summary>
public class NativeCallbackMessage : AbstractNotificationMessage
{
    public NativeCallbackMessage()
    {
        this.messageName = "Native_LANMETO_Callback_result";
    }
}
