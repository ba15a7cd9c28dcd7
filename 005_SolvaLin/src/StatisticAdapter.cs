/*
 * Routes every statistics call to a platform adapter chosen in the constructor, which here is
 * always StatisticAdapterForAndroid. Most methods first serialize the payload with LitJson for a
 * Logger.LogInfo line, which prints only when Info.isOpenLog is true. LogUserLogout and LogCM log
 * nothing at this level. Each forward is guarded by a null check on currentAdapter.
 */
using LitJson;
using IxvoRa.Class;

namespace SolvaLin
{
    class StatisticAdapter : Singleton<StatisticAdapter>, StatisticInterface
    {
        
        /// <summary>
        /// Assigned once in the constructor and not changed afterwards.
        /// </summary>
        private StatisticInterface currentAdapter;

        public StatisticAdapter() {
            Logger.LogInfo("------statistics------ androidAdapter");
            currentAdapter = new StatisticAdapterForAndroid();
        }

        public void LogQualityEvent(AbstractStatisticEvent eventData) {
            // The JSON string is built before Logger checks isOpenLog, so the payload is
            // serialized here even when logging is off.
            Logger.LogInfo("QualityEevent " + JsonMapper.ToJson(eventData));
            if (currentAdapter != null) {
                currentAdapter.LogQualityEvent(eventData);
            }
        }

        public void LogQualityEvent(System.Collections.Generic.Dictionary<string, string> eventData) {
            Logger.LogInfo("QualityEevent " + JsonMapper.ToJson(eventData));
            if (currentAdapter != null) {
                currentAdapter.LogQualityEvent(eventData);
            }
        }

        public void LogCustomEvent(AbstractStatisticEvent eventData) {
            Logger.LogInfo("CustomEevent " + JsonMapper.ToJson(eventData));
            if (currentAdapter != null) {
                currentAdapter.LogCustomEvent(eventData);
            }
        }

        /// <summary>
        /// type carries the custom event name from BraraTixManager to the platform adapter
        /// unchanged.
        /// </summary>
        public void LogCustomEvent(AbstractStatisticEvent eventData, string type) {
            Logger.LogInfo("CustomEevent " + JsonMapper.ToJson(eventData));
            if (currentAdapter != null) {
                currentAdapter.LogCustomEvent(eventData, type);
            }
        }

        public void LogCustomEvent(System.Collections.Generic.Dictionary<string, string> eventData) {
            Logger.LogInfo("CustomEevent " + JsonMapper.ToJson(eventData));
            if (currentAdapter != null) {
                currentAdapter.LogCustomEvent(eventData);
            }
        }

        public void LogCustomEvent(System.Collections.Generic.Dictionary<string, string> eventData, string type) {
            Logger.LogInfo("CustomEevent " + JsonMapper.ToJson(eventData));
            if (currentAdapter != null) {
                currentAdapter.LogCustomEvent(eventData, type);
            }
        }

        /// <summary>
        /// eventData can be null when callers omit the login event; it is serialized and forwarded
        /// as is.
        /// </summary>
        public void LogUserLogin(StatisticLoginEvent eventData) {
            Logger.LogInfo("Login " + JsonMapper.ToJson(eventData));
            if (currentAdapter != null) {
                currentAdapter.LogUserLogin(eventData);
            }
        }

        public void LogUserLogout() {
            if (currentAdapter != null) {
                currentAdapter.LogUserLogout();
            }
        }

        public void LogCM(string mobile, string uid) {
            if (currentAdapter != null) {
                // A null mobile becomes an empty string here as well; uid passes through
                // unchanged.
                currentAdapter.LogCM(string.IsNullOrEmpty(mobile) ? "" : mobile, uid);
            }
        }

    }
}
