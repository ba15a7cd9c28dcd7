/*
 * Sub-session event for the player, typed 57000000 by its constructor. It records one sub
 * session's time span, play duration, data usage and server endpoints, how the player was
 * installed or invoked, and the same content pool context as the first-render event.
 */
namespace SolvaLin
{
    public sealed class PlayerSubSessionEvent : PlayerBaseEvent
    {
        public string MG_MSG_PLAYER_VERSION;  //播放器版本信息
        public string DataUsage;
        public string BeginTime;    //sub session begin time
        public string EndTime;      //sub session end time
        public string NetType;       //网络类型
        public string PlayDuration;     //sub session 播放时长
        public string HostIP;           //主机IP
        public string SubsessionServiceURL;   //节目服务器URL
        public string SubsessionServiceIP;    //服务器服务IP
        public string InvokePromotionWay;    //拉活本播放器的方式
        public string InstallPromotionWay;   //安装本播放器的方式
        public string Action;                //调用播放器的动作
        public string last_location;
        public string programSourceType;
        public string guessType;
        public string blockId;
        public string channel;
        public string contentPoolId;
        public string contentPoolType;
        public string contentPoolReplaceFrequency;
        public string contentPoolReplaceMode;
        public string contentPoolReplaceStrategy;
        public string continuousPlayback;

        /// <summary>
        /// Overrides the null type left by PlayerBaseEvent.
        /// </summary>
        public PlayerSubSessionEvent()
        {
            this.type = "57000000";
        }
    }
}
