/*
 * Search button click event, type VR_SEARCH_CLICK, carrying only a location in params.
 */
namespace SolvaLin
{
    public sealed class SearchClickEvent : AbstractStatisticEvent
    {
        public sealed class EventParams
        {
            public string location;
        }
        public string type = "VR_SEARCH_CLICK";
        public EventParams @params;


    }
}
