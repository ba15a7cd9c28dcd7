/*
 * Exposure event for a group of recommendation images. params holds the location, the 1-based
 * index and the page id.
 */
namespace SolvaLin
{
    public sealed class ExposeGroupEvent : AbstractStatisticEvent
    {
        public sealed class EventParams
        {
            public string location;     // 推荐图的归属以及第几个
            public string index;        // 推荐图的位置下标，以1开始
            public string pageId;       // 推荐图所在的页面
        }

        public EventParams @params;
        public string type = "EXPOSE_DATA";     // 曝光数据
    }
}
