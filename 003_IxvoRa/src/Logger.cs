using System;

namespace IxvoRa
{
    /// <summary>
    /// This wraps LorroLin.MGPLogger and drops every level unless Info.enableLog(true) has been
    /// called.
    /// </summary>
    public static class Logger
    {
        public static void LogInfo(object message)
        {
            if (Info.isOpenLog == false) return;
            LorroLin.MGPLogger.LogInfo(message);
        }

        public static void LogInfo(string format, params object[] args)
        {
            // The args array is still built by the caller when logging is off, so avoid costly
            // arguments on hot paths.
            if (Info.isOpenLog == false) return;
            LorroLin.MGPLogger.LogInfo(format, args);
        }

        public static void LogWarning(object message)
        {
            if (Info.isOpenLog == false) return;
            LorroLin.MGPLogger.LogWarning(message);
        }

        public static void LogWarning(string format, params object[] args)
        {
            if (Info.isOpenLog == false) return;
            LorroLin.MGPLogger.LogWarning(format, args);
        }

        public static void LogError(object message)
        {
            if (Info.isOpenLog == false) return;
            LorroLin.MGPLogger.LogError(message);
        }

        public static void LogError(string format, params object[] args)
        {
            if (Info.isOpenLog == false) return;
            LorroLin.MGPLogger.LogError(format, args);
        }

        public static void LogException(Exception exception)
        {
            // Exceptions are dropped too while logging is off.
            if (Info.isOpenLog == false) return;
            LorroLin.MGPLogger.LogException(exception);
        }
    }
}
