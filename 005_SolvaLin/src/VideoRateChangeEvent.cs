/*
 * Event for changing the playback rate, with the program id, location and nested rate type held in
 * params.
 */
namespace SolvaLin
{
    public sealed class VideoRateChangeEvent : AbstractStatisticEvent
    {
        public sealed class EventParams
        {
            public string programId;
            public string location;
            /// <summary>
            /// Nested inside params, so rateType sits one level deeper than the fields of other
            /// events.
            /// </summary>
            public EventExtra extra;

            public sealed class EventExtra
            {
                public string rateType;
            }
        }

        public EventParams @params;
        public string type = "INTERACTION_RATE_CHANGE";
    }
}
