/*
 * Click on the My entry, type VR_MY_CLICK, with a location in params.
 */
namespace SolvaLin
{
    public sealed class MineClickEvent : AbstractStatisticEvent
    {
        public sealed class EventParams
        {
            public string location;
        }
        public string type = "VR_MY_CLICK";
        public EventParams @params;
    }
}
