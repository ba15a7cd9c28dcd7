/*
 * Reports device info and the source it came from, with type vrGetDeviceInfo.
 */
namespace SolvaLin
{
    public sealed class GetDeviceInfoEvent : AbstractStatisticEvent
    {
        public string deviceInfo;
        public string deviceInfoSource;
        public string type = "vrGetDeviceInfo";
    }
}
