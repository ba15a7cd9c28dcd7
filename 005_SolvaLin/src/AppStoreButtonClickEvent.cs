/*
 * Event for an app store button click. params holds the location, and extra holds the app's id,
 * name, version and package name.
 */
using IxvoRa.Class;
using IxvoRa.Method;
using LorroLin;
using UnityEngine;

namespace SolvaLin
{
    public sealed class AppStoreButtonClickEvent : AbstractStatisticEvent {
        public sealed class EventParams
        {
            public string location;  // VR开屏位置
        }

        public sealed class EventExtra
        {
            public string appId;
            public string appName;
            public string version;
            public string pkgName;
            /// <summary>
            /// Label of the pressed button, stored in extra next to the app identity.
            /// </summary>
            public string buttonName;
        }
        
        public EventParams @params;
        public EventExtra extra;
        public string type = "VR_APPSTORE_BUTTON_CLICK";
    }
}
