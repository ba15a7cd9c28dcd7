/*
 * Refresh button click event, type VR_REFRESH_CLICK, with just a location in params.
 */
namespace SolvaLin
{
    public sealed class RefreshClickEvent : AbstractStatisticEvent
    {
        public sealed class EventParams
        {
            public string location;
        }
        public string type = "VR_REFRESH_CLICK";
        public EventParams @params;

    }
}
