/*
 * Notification message carrying the integer value of a NetState, posted by NetWorkManager when the
 * network state changes.
 */
using IxvoRa.Class;

namespace WelvoZa.NetWork
{
	public class WiFiChangedMessage : AbstractNotificationMessage
	{
		public WiFiChangedMessage(int value)
		{
			this.messageName = "Changed_state_wifi_PBRequest";
			this.value = value;
		}
		public int value;
	}
}
