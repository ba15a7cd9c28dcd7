/*
 * Event for opening more viewing angles, with the program id, location and mgdbId held in params.
 */
namespace SolvaLin
{
    public sealed class MorePerspectiveEvent : AbstractStatisticEvent
    {
        public sealed class EventParams
        {
            public string programId;
            public string location;
            public string mgdbId;
        }

        public EventParams @params;
        public string type = "INTERACTION_MORE_VISUAL_ANGLE";
    }
}
