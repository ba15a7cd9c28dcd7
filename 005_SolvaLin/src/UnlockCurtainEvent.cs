/*
 * Event for unlocking the curtain, with location and program id held in params.
 */
namespace SolvaLin
{
    public sealed class UnlockCurtainEvent : AbstractStatisticEvent
    {
        public sealed class EventParams
        {
            public string location;
            public string programId;
        }

        public EventParams @params;
        public string type = "VR_UNLOCK";
    }
}
