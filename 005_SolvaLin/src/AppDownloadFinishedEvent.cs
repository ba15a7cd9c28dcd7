/*
 * Event for a finished app download. params holds the location, and extra identifies the app by
 * id, name, version and package name, with type APP_DOWNLOAD_FINISH.
 */
using IxvoRa.Class;
using IxvoRa.Method;
using LorroLin;
using UnityEngine;

namespace SolvaLin
{
    public sealed class AppDownloadFinishedEvent : AbstractStatisticEvent {
        public sealed class EventParams
        {
            public string location;  // VR开屏位置
        }
        
        public sealed class ExtraParams
        {
            public string appId;
            public string appName;
            public string version;
            public string pkgName;
        }
        
        public EventParams @params;
        public ExtraParams extra;
        public string type = "APP_DOWNLOAD_FINISH";
    }
}
