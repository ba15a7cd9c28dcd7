/// <summary>
/// Settings handler used by SwitchEditorEnvironment in which every settings request is a no-op and
/// every identity getter returns an empty string, so editor runs never call into Java and callers
/// get non-null strings, unlike ShadowSettingsEnvironment, whose store name and update channel id
/// come back as null.
/// </summary>
public class EditorSettingsEnvironment : ISettingsEnvironment
{
    public void SetLauncher()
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

    public void StartWifiSettings()
    {
    }

    public void StartTVScreeningSettings()
    {
    }

    public void SlientInstallPackage(string path)
    {
    }

    public string GetAppStoreName()
    {
        return string.Empty;
    }

    public string GetUpdateChannelId()
    {
        return string.Empty;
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
