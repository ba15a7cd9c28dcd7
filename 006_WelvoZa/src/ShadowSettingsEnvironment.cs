/// <summary>
/// Settings handler where every request is a no-op; the store name and update channel id come back
/// as null while the chip, tracking and channel ids come back empty, so callers must handle both
/// null and empty.
/// </summary>
public class ShadowSettingsEnvironment : ISettingsEnvironment
{

    public string GetAppStoreName()
    {
        return null;
    }

    public string GetUpdateChannelId()
    {
        return null;
    }

    public void SetLauncher()
    {
    }

    public void SlientInstallPackage(string path)
    {
    }

    public void StartAppSettings()
    {
    }

    public void StartBluetoothSettings()
    {
    }

    public void StartControllerSettings()
    {
    }

    public void StartSettings()
    {
    }

    public void StartTVScreeningSettings()
    {
    }

    public void StartWifiSettings()
    {
    }

    public string GetDeviceChip()
    {
        return string.Empty;
    }

    public string GetEventTrackingChannelId()
    {
        return string.Empty;
    }


    public string GetChannelId()
    {
        return string.Empty;
    }
}
