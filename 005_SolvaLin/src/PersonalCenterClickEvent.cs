/*
 * Personal center click event, type VR_PERSONAL_CENTER_CLICK, reporting the login status as a
 * string in params.
 */
namespace SolvaLin
{
    public sealed class PersonalCenterClickEvent : AbstractStatisticEvent
    {
        public sealed class EventParams
        {
            public string loginStatus;
        }
        public string type = "VR_PERSONAL_CENTER_CLICK";
        public EventParams @params;


    }
}
