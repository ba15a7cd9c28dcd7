/// <summary>
/// Shared ids and names of the headset app stores and channels.
/// </summary>
public static class Constants
{
    public const string BRASATOR_STORE_APP_PACKAGENAME = "com.ssnwt.appstore";
    public const string BRASATOR_APPSTORE_UPDATESERVERID = "vr_sw_app";
    public const string BRASATOR_XR_SDK_CHIP = "exynos8895";
    /// <summary>
    /// The tracking id is the channel id below with a "0137_" prefix; change both together.
    /// </summary>
    public const string BRASATOR_STROE_EVENTTRACKING_CHANNELID = "0137_CAAAF001204003700000000";
    public const string BRASATOR_STORE_CHANNELID = "CAAAF001204003700000000";
}
