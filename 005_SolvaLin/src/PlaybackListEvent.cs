/*
 * Event for opening the playback list, with the program id, location and mgdbId held in params.
 */
namespace SolvaLin
{
    public sealed class PlaybackListEvent : AbstractStatisticEvent
    {
        public sealed class EventParams
        {
            public string programId;
            public string location;
            public string mgdbId;
        }

        public EventParams @params;
        public string type = "INTERACTION_PLAYBACK_LIST";
    }
}
