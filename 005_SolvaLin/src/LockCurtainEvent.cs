/*
 * Event for locking the curtain, with location and program id held in params.
 */
namespace SolvaLin
{
    public sealed class LockCurtainEvent : AbstractStatisticEvent
    {
        public sealed class EventParams
        {
            public string location;
            public string programId;
        }

        public EventParams @params;
        public string type = "VR_LOCK";
    }
}
