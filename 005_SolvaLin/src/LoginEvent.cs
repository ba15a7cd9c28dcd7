/*
 * Login interaction event, type INTERACTION_LOGIN, reporting only a location in params.
 */
namespace SolvaLin
{
    public sealed class LoginEvent : AbstractStatisticEvent
    {
        public sealed class EventParams
        {
            public string location;
        }
        public string type = "INTERACTION_LOGIN";
        public EventParams @params;


    }
}
