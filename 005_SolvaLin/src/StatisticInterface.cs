/*
 * Contract for a statistics logger. It takes quality and custom events either as event objects or
 * as string dictionaries, with an optional explicit type for custom events, and also covers login,
 * logout and a mobile-and-uid record.
 */
using System;
using System.Collections.Generic;

namespace SolvaLin
{
    interface StatisticInterface
    {
        void LogQualityEvent(AbstractStatisticEvent eventData);

        void LogQualityEvent(Dictionary<string, string> eventData);

        void LogCustomEvent(AbstractStatisticEvent eventData);

        void LogCustomEvent(AbstractStatisticEvent eventData, string type);

        void LogCustomEvent(Dictionary<string, string> eventData);

        void LogCustomEvent(Dictionary<string, string> eventData, string type);

        void LogUserLogin(StatisticLoginEvent eventData);

        void LogUserLogout();

        void LogCM(String mobile, String uid);
    }
}
