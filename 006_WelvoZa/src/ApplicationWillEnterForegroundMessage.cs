using IxvoRa.Class;

/// <summary>
/// The app comes back to the foreground.
/// </summary>
public class ApplicationWillEnterForegroundMessage : AbstractNotificationMessage
{
    public ApplicationWillEnterForegroundMessage()
    {
        this.messageName = "APPLICATION_ENTER_FOREGROUND";
    }
}
