/*
 * Click event for Raldavio, type VR_RALDAVIO_CLICK, carrying only a location in params.
 */
namespace SolvaLin
{
    public sealed class RaldavioClickEvent : AbstractStatisticEvent
    {
        public sealed class EventParams
        {
            public string location;
        }
        public string type = "VR_RALDAVIO_CLICK";
        public EventParams @params;


    }
}
