/*
 * Android implementation of StatisticInterface that reports through static methods of the Java
 * statistics class held by JavaObjectContainer. Events and dictionaries go to
 * ExtendUtils.TransferStatisticData along with a callback, which makes the JNI call using the
 * AndroidJavaObject it is given. Login data is sent as a LitJson string instead.
 */
namespace SolvaLin
{
    public class StatisticAdapterForAndroid : StatisticInterface
    {
        public void LogQualityEvent(AbstractStatisticEvent eventData) {
            ExtendUtils.TransferStatisticData(eventData, (UnityEngine.AndroidJavaObject args) => {
                JavaObjectContainer.Instance.Statistic.CallStatic("logQualityEvent", new object[]{args});
            });
        }

        public void LogQualityEvent(System.Collections.Generic.Dictionary<string, string> eventData) {
            ExtendUtils.TransferStatisticData(eventData, (UnityEngine.AndroidJavaObject args) => {
                JavaObjectContainer.Instance.Statistic.CallStatic("logQualityEvent", new object[]{args});
            });
        }

        public void LogCustomEvent(AbstractStatisticEvent eventData) {
            // Custom events without a name default to native_action_vr, so they are all grouped
            // under that type.
            this.LogCustomEvent(eventData, "native_action_vr");
        }

        public void LogCustomEvent(AbstractStatisticEvent eventData, string type) {
            ExtendUtils.TransferStatisticData(eventData, (UnityEngine.AndroidJavaObject args) => {
                // The event name comes first and the converted data second in the Java argument
                // list.
                JavaObjectContainer.Instance.Statistic.CallStatic("logCustomEvent", new object[]{type, args});
            });
        }

        public void LogCustomEvent(System.Collections.Generic.Dictionary<string, string> eventData) {
            this.LogCustomEvent(eventData, "native_action_vr");
        }

        public void LogCustomEvent(System.Collections.Generic.Dictionary<string, string> eventData, string type) {
            ExtendUtils.TransferStatisticData(eventData, (UnityEngine.AndroidJavaObject args) => {
                JavaObjectContainer.Instance.Statistic.CallStatic("logCustomEvent", new object[]{type, args});
            });
        }

        public void LogUserLogin(StatisticLoginEvent eventData) {
            // eventData may be null and is serialized without a check.
            JavaObjectContainer.Instance.Statistic.CallStatic("logUserLogin", new object[]{LitJson.JsonMapper.ToJson(eventData)});
        }

        public void LogUserLogout() {
            // Passes an empty argument array because the Java method takes no arguments.
            JavaObjectContainer.Instance.Statistic.CallStatic("logUserLogout", new object[]{});
        }

        public void LogCM(string mobile, string uid) {
            // Logs the mobile number through MGPLogger directly, so it prints whatever
            // Info.isOpenLog is set to.
            LorroLin.MGPLogger.LogInfo("------Statistics------ logCM - mobile: " + mobile);
            JavaObjectContainer.Instance.Statistic.CallStatic("logCM", new object[]{mobile, uid});
        }
    }
}
