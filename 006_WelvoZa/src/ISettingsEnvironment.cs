/// <summary>
/// 系统操作相关Environment
/// </summary>
public interface ISettingsEnvironment
{
    void SetLauncher();
    void StartAppSettings();
    void StartBluetoothSettings();
    void StartControllerSettings();
    void StartSettings();
    void StartWifiSettings();
    void StartTVScreeningSettings();
    /// <summary>
    /// Installs the package found at path without a user prompt.
    /// </summary>
    void SlientInstallPackage(string path);
    string GetAppStoreName();
    string GetUpdateChannelId();
    string GetDeviceChip();
    /// <summary>
    /// Separate channel ids are kept for updates, event tracking and the general channel.
    /// </summary>
    string GetEventTrackingChannelId();
    string GetChannelId();
}
