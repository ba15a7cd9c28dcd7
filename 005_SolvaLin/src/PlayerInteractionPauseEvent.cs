/*
 * Event for pausing playback, with the program id and location held in params.
 */
namespace SolvaLin
{
    public sealed class PlayerInteractionPauseEvent : AbstractStatisticEvent
    {
        public sealed class EventParams
        {
            public string programId;
            public string location;
        }

        public EventParams @params;
        public string type = "INTERACTION_PAUSE";
    }
}
