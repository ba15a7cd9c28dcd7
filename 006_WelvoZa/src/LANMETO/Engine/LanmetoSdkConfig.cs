namespace LANMETO.Engine
{
    /// <summary>
    /// How the Lanmeto VR engine is used: the platform it renders for and the SDK mode.
    /// </summary>
    public static class LanmetoSdkConfig
    {
        public enum PLATFORM
        {
            LANMETO_UNITY_ANDROID,
        }

        public enum SDK_MODE
        {
            LANMETO_UNITY_CLIENT_MODE,
        }

        public static PLATFORM LANMETO_PLATFORM = PLATFORM.LANMETO_UNITY_ANDROID;

        public static SDK_MODE sdkUseMode = SDK_MODE.LANMETO_UNITY_CLIENT_MODE;
    }
}
