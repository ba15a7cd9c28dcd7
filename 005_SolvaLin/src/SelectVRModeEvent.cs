/*
 * VR mode selection event, type VR_SELECT_MODE, reporting the selected mode in params.
 */
namespace SolvaLin
{
    public sealed class SelectVRModeEvent : AbstractStatisticEvent
    {
        public sealed class EventParams
        {
            public string vrMode;
        }
        public string type = "VR_SELECT_MODE";
        public EventParams @params;


    }
}
