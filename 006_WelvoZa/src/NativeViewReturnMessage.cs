using IxvoRa.Class;

/// <summary>
/// A native page (login, pay, web view) has closed and Unity is shown again.
/// </summary>
public class NativeViewReturnMessage : AbstractNotificationMessage
{
    public string isSuccess;

    public NativeViewReturnMessage(string isSuccess)
    {
        this.messageName = "native_view_return";
        this.isSuccess = isSuccess;
    }
}
