/*
 * Play-URL fetch event with fixed type code 22; its timestamp is taken once, in local time, when
 * the object is constructed, not when it is sent.
 */
using System;

namespace SolvaLin
{
    public sealed class GetPlayUrlEvent : AbstractStatisticEvent
    {
        public string type = "22";
        public string timestamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        public string ContentID;
        public string playSessionID;
        public string loadTime;
        public string result;
        public string account;
        public string localDns;
        public string playurl;
        public string rid;
        public string networkType;
        public string preloadHitStatus;
    }
}
