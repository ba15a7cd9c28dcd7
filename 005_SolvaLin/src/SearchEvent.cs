/*
 * Search submission event, type SEARCH_DATA, reporting the keyword, whether voice was used and the
 * search type, all as strings.
 */
namespace SolvaLin
{
    public sealed class SearchEvent : AbstractStatisticEvent
    {
        public sealed class EventParams
        {
            public string keyWord;
            public string isVoice;
            public string searchType;
        }
        public string type = "SEARCH_DATA";
        public EventParams @params;


    }
}
