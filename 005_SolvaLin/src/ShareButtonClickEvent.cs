/*
 * Share button click event, type USER_INTERACTION_SHARE, reporting the program id, channel name
 * and url in params.
 */
namespace SolvaLin
{
    public sealed class ShareButtonClickEvent : AbstractStatisticEvent
    {
        public sealed class EventParams
        {
            public string programId;
            public string channelName;
            public string url;
        }

        public string type = "USER_INTERACTION_SHARE";
        public EventParams @params;



    }
}
