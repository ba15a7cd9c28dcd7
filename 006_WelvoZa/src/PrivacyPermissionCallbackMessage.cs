using IxvoRa.Class;

/// <summary>
/// The app's permissions as the native side reports them (json).
/// </summary>
public class PrivacyPermissionCallbackMessage : AbstractNotificationMessage
{
    public string permissionInfo;

    public PrivacyPermissionCallbackMessage(string permissionInfo)
    {
        this.messageName = "privacy_permission_callback";
        this.permissionInfo = permissionInfo;
    }
}
