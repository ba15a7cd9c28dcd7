/*
 * Adds two kinds of work on top of plain forwarding. Legao builds a LegaoEvent from a JSON action
 * string and normalizes it before sending it as a custom event. LogCM reads a uuid from
 * StatisticsCache and sends it with the mobile number. Each report type has two overloads: one
 * takes an AbstractStatisticEvent subclass and the other takes a string dictionary, and the
 * manager passes both to the matching adapter method unchanged. Custom events sent without a name
 * get their type from the platform adapter.
 */
using IXTALORLogger = LorroLin.MGPLogger;
using LitJson;
using IxvoRa.Class;
using IxvoRa.Method;
using LorroLin;
using System.Collections.Generic;

namespace SolvaLin
{
    /// <summary>
    /// Static entry point for reporting. Every call goes through the BraraTixManager singleton and
    /// then the StatisticAdapter singleton.
    /// </summary>
    public sealed class BraraTix
    {
        // 上报质量日志
        public static void SendQualityEvent(AbstractStatisticEvent eventData)
        {
            BraraTixManager.Instance.SendQualityEvent(eventData);
        }

        public static void SendQualityEvent(Dictionary<string, string> eventData)
        {
            // Lets callers report loose key/value pairs without defining an AbstractStatisticEvent
            // subclass.
            BraraTixManager.Instance.SendQualityEvent(eventData);
        }

        // 上报自定义日志
        // （该方法会将eventName和AbstractStatisticEvent下的所有成员一起上报，注意AbstractStatisticEvent成员名的唯一性）
        public static void SendCustomEvent(AbstractStatisticEvent eventData)
        {
            BraraTixManager.Instance.SendCustomEvent(eventData);
        }

        public static void SendCustomEvent(Dictionary<string, string> eventData)
        {
            BraraTixManager.Instance.SendCustomEvent(eventData);
        }

        // 多type上报自定义日志
        // 该方法会将eventName和AbstractStatisticEvent下的所有成员一起上报，注意AbstractStatisticEvent成员名的唯一性
        public static void SendCustomEvent(string eventName, AbstractStatisticEvent eventData)
        {
            // eventName reaches the adapter as its type argument and replaces the default custom
            // type.
            BraraTixManager.Instance.SendCustomEvent(eventName, eventData);
        }

        public static void SendCustomEvent(string eventName, Dictionary<string, string> eventData)
        {
            BraraTixManager.Instance.SendCustomEvent(eventName, eventData);
        }

        // 登录/登出日志
        public static void SendLoginEvent(bool isLogout, StatisticLoginEvent @event = null)
        {
            // When isLogout is true, @event is ignored and a logout is sent.
            BraraTixManager.Instance.SendLoginEvent(isLogout, @event);
        }

        // 登录日志
        public static void LogUserLogin(StatisticLoginEvent @event = null)
        {
            BraraTixManager.Instance.LogUserLogin(@event);
        }

        // 登出日志
        public static void LogUserLogout()
        {
            BraraTixManager.Instance.LogUserLogout();
        }

        // 上报乐高事件
        public static void Legao(string actionData, string programName = null)
        {
            // actionData is JSON that LitJson maps onto LegaoEvent; the manager adjusts index,
            // programId and programName before sending.
            BraraTixManager.Instance.Legao(actionData, programName);
        }

        //CM计费语句上报，传入解绑的手机号码
        public static void LogCM(string mobile)
        {
            // This is the only entry point that checks for a missing manager. It logs through
            // IXTALORLogger, so the message appears even when Info logging is off.
            if (BraraTixManager.Instance == null) {
                IXTALORLogger.LogInfo("------Statistics------ BraraTixManager.Instance为空");
                return;
            }
            // A null mobile becomes an empty string before it reaches the manager.
            BraraTixManager.Instance.LogCM(string.IsNullOrEmpty(mobile) ? "" : mobile);
        }
    }

    /// <summary>
    /// Looks up Singleton&lt;StatisticAdapter&gt;.Instance on each call instead of keeping a
    /// reference.
    /// </summary>
    class BraraTixManager : Singleton<BraraTixManager>
    {
        public void SendQualityEvent(AbstractStatisticEvent @event)
        {
            Singleton<StatisticAdapter>.Instance.LogQualityEvent(@event);
        }

        public void SendQualityEvent(Dictionary<string, string> eventData)
        {
            Singleton<StatisticAdapter>.Instance.LogQualityEvent(eventData);
        }

        public void SendCustomEvent(AbstractStatisticEvent eventData)
        {
            Singleton<StatisticAdapter>.Instance.LogCustomEvent(eventData);
        }

        public void SendCustomEvent(Dictionary<string, string> eventData)
        {
            Singleton<StatisticAdapter>.Instance.LogCustomEvent(eventData);
        }

        public void SendCustomEvent(string eventName, AbstractStatisticEvent eventData)
        {
            Singleton<StatisticAdapter>.Instance.LogCustomEvent(eventData, eventName);
        }

        public void SendCustomEvent(string eventName, Dictionary<string, string> eventData)
        {
            Singleton<StatisticAdapter>.Instance.LogCustomEvent(eventData, eventName);
        }

        public void SendLoginEvent(bool isLogout, StatisticLoginEvent @event = null)
        {
            if (isLogout)
            {
                Singleton<StatisticAdapter>.Instance.LogUserLogout();
            }
            else
            {
                Singleton<StatisticAdapter>.Instance.LogUserLogin(@event);
            }
        }

        public void LogUserLogin(StatisticLoginEvent @event = null)
        {
            Singleton<StatisticAdapter>.Instance.LogUserLogin(@event);
        }

        public void LogUserLogout()
        {
            Singleton<StatisticAdapter>.Instance.LogUserLogout();
        }

        // 上报乐高事件，actionData为包含type、params、extra的JSON字符串
        public void Legao(string actionData, string programName = null)
        {
            // actionData must contain a params object, because the lines below use @event.@params
            // without a null check.
            LegaoEvent @event = JsonMapper.ToObject<LegaoEvent>(actionData);
            // The caller's programName always replaces any programName from the JSON, and becomes
            // null when the argument is omitted.
            @event.@params.programName = programName;
            // index starts at -1 in EventParams, so a JSON without index leaves it at -1. Any
            // supplied value of 0 or more becomes 1-based: 0 becomes 1 and 4 becomes 5.
            if (@event.@params.index >= 0)
            {
                @event.@params.index += 1;
            }
            // When programId is null or empty it takes contentID, so either JSON key fills
            // programId.
            if (string.IsNullOrEmpty(@event.@params.programId))
            {
                @event.@params.programId = @event.@params.contentID;
            }
            // Sent without a name, so the custom type comes from the adapter's default.
            Singleton<StatisticAdapter>.Instance.LogCustomEvent(@event);
        }
        /// <summary>
        /// CM计费语句上报，传入解绑的手机号码
        /// </summary>
        public void LogCM(string mobile)
        {
            // StatisticAdapter.Instance resolves to the same inherited static property as
            // Singleton<StatisticAdapter>.Instance below.
            if (StatisticAdapter.Instance == null)
            {
                IXTALORLogger.LogInfo("------Statistics------ StatisticAdapter.Instance为空");
                return;
            }
            // 从Cache频道取出uuid
            string uuid = StatisticsCache.Instance().GetUUIdString();
            // Goes through IXTALORLogger directly, so the uuid is logged even when Info.isOpenLog
            // is false.
            IXTALORLogger.LogInfo("------Statistics------ uuid: " + uuid);
            // 调用StatisticAdapter上报CM计费语句
            Singleton<StatisticAdapter>.Instance.LogCM(mobile, uuid);
        }
    }
}
