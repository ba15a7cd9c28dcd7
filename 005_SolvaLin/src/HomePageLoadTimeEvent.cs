/*
 * Home page load-time event with fixed type code 10, timestamped in local time at construction,
 * plus load times and account, network and client details.
 */
using System;

namespace SolvaLin
{
    public sealed class HomePageLoadTimeEvent : AbstractStatisticEvent
    {
        public string type = "10";
        public string timestamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        public string loadTime;
        public string totalLoadTime;
        public string account;
        public string networkType;
        public string channelID;
        public string clientID;
        public string result;
        public string localDns;
    }
}
