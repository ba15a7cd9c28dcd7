/*
 * VR mode exit event, type VR_QUIT_MODE, reporting the mode, program id and a duration as strings.
 */
namespace SolvaLin
{
    public sealed class VRModeQuitEvent : AbstractStatisticEvent
    {
        public sealed class EventParams
        {
            public string vrMode;
            public string programId;
            public string duration;
        }
        public string type = "VR_QUIT_MODE";
        public EventParams @params;


    }
}
