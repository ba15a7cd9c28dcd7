/*
 * Event for resetting the VR view angle; params holds the VR mode, program id and location.
 */
namespace SolvaLin
{
    public sealed class AngleViewResetEvent : AbstractStatisticEvent
    {
        public sealed class EventParams
        {
            public string vrMode;
            public string programId;
            public string location;
        }

        public EventParams @params;
        public string type = "VR_RESET_VIEW";
    }
}
