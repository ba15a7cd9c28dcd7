/*
 * Page-view event. params holds the current page and program, plus the upstream page location and
 * its program, so the navigation source can be traced.
 */
namespace SolvaLin
{
    public sealed class PageViewEvent : AbstractStatisticEvent
    {
        public sealed class EventParams
        {
            public string pageId;       // 通过VR SDK页面事件进入页面时的pageId
            public string pageName;     // 页面Id所对应的页面名称
            public string programId;    // VR节目Id
            public string programName;  // VR节目的名称
            public string lastLocation; // 进入当前页的上游页面
            public string lastProgramId;// 进入当前页的上游页面的关联VR节目Id
        }

        public EventParams @params;
        public string type = "PAGE_VIEW";
    }
}
