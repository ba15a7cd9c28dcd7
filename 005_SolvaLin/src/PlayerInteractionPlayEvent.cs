/*
 * Event for starting playback, with the program id and location held in params.
 */
namespace SolvaLin
{
    public sealed class PlayerInteractionPlayEvent : AbstractStatisticEvent
    {
        public sealed class EventParams
        {
            public string programId;
            public string location;
        }

        public EventParams @params;
        public string type = "INTERACTION_PLAY";
    }
}
