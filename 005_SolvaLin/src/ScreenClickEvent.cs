/*
 * Screen click event, type VR_SCREEN_CLICK, carrying only a location in its params.
 */
namespace SolvaLin
{
    public sealed class ScreenClickEvent : AbstractStatisticEvent
    {
        public sealed class EventParams
        {
            public string location;
        }
        public string type = "VR_SCREEN_CLICK";
        public EventParams @params;


    }
}
