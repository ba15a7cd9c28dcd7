/*
 * Event for pressing return, with the location and VR program id held in params.
 */
namespace SolvaLin
{
    public sealed class BackClickEvent : AbstractStatisticEvent
    {
        public sealed class EventParams
        {
            public string location;     // VR尾页推荐图的位置
            public string programId;    // VR内容的id
        }

        public EventParams @params;
        public string type = "VR_RETURN";   // 按键点击
    }
}
