/*
 * Holds, as a constant, the same name string that WiFiChangedMessage assigns to its messageName.
 */
namespace WelvoZa.NetWork
{
	public class NotificatioName
	{
		public const string WIFI_STATE_CHANGED = "Changed_state_wifi_PBRequest";
	}
}
