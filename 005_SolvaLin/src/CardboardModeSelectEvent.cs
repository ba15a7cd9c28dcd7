/*
 * Cardboard mode selection event with fixed type VR_CARDBOARD_BUTTON_CLICK, carrying the chosen VR
 * mode and program id in params.
 */
namespace SolvaLin
{
    public sealed class CardboardModeSelectEvent : AbstractStatisticEvent
    {
        public sealed class EventParams
        {
            public string vrMode;
            public string programId;
        }
        public string type = "VR_CARDBOARD_BUTTON_CLICK";
        public EventParams @params;

    }
}
