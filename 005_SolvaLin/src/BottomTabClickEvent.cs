/*
 * Bottom-tab click event: type is fixed to CLICK_BOTTOM_TAB, and the tab's location, page id, page
 * name and index go in params.
 */
namespace SolvaLin
{
    public sealed class BottomTabClickEvent : AbstractStatisticEvent
    {
        public sealed class EventParams
        {
            public string location;
            public string pageId;
            public string pageName;
            public string index;
        }
        public string type = "CLICK_BOTTOM_TAB";
        public EventParams @params;

    }
}
