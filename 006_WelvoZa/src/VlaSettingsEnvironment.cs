/// <summary>
/// Settings profile in which every settings action and the install call do nothing and the store
/// name is empty. The ids all come from one channel id: the update channel is
/// "BAAAG001403004800000000" and event tracking is "0147_BAAAG001403004800000000". The chip is
/// msm8998.
/// </summary>
public class VlaSettingsEnvironment : ISettingsEnvironment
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
        return;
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
        return GetChannelId();
    }

    public string GetDeviceChip()
    {
        return "msm8998";
    }

    public string GetEventTrackingChannelId()
    {
        return "0147_" + GetChannelId();
    }

    public string GetChannelId()
    {
        return "BAAAG001403004800000000";
    }
}
