/*
 * Raldavio menu selection event, type VR_RALDAVIO_SELECT, reporting the location and the chosen
 * button's name in params.
 */
namespace SolvaLin
{
    public sealed class RaldavioMenuItemClickEvent : AbstractStatisticEvent
    {
        public sealed class EventParams
        {
            public string location;
            public string buttonName;
        }
        public string type = "VR_RALDAVIO_SELECT";
        public EventParams @params;


    }
}
