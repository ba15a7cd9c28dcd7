/*
 * Event for opening more commentary, with the program id, location and mgdbId held in params.
 */
namespace SolvaLin
{
    public sealed class MoreCommentaryEvent : AbstractStatisticEvent
    {
        public sealed class EventParams
        {
            public string programId;
            public string location;
            public string mgdbId;
        }

        public EventParams @params;
        public string type = "INTERACTION_MORE_COMMENTARY";
    }
}
