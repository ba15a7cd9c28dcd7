/*
 * Download-start interaction event, type INTERACTION_DOWNLOAD_START, which also carries a
 * top-level timestamp taken at construction alongside its params.
 */
using System;

namespace SolvaLin
{
    public sealed class VideoDownloadStartEvent : AbstractStatisticEvent
    {
        public sealed class EventParams
        {
            public string location;
            public string contentID;
            public string programId;
            public string episode;
            public string rateType;
        }
        public string type = "INTERACTION_DOWNLOAD_START";
        public string timestamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        public EventParams @params;

    }
}
