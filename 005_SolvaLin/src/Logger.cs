using IXTALORLogger = LorroLin.MGPLogger;
using LorroLin;

namespace SolvaLin
{
    /// <summary>
    /// Wrapper over IXTALORLogger. Each call returns at once unless Info.isOpenLog is true.
    /// </summary>
    public static class Logger
    {
        public static void LogInfo(object message)
        {
            if (!Info.isOpenLog) return;
            IXTALORLogger.LogInfo(message);
        }

        /// <summary>
        /// The format arguments are passed through unchanged. Formatting is left to IXTALORLogger,
        /// and only when logging is on.
        /// </summary>
        public static void LogInfo(string format, params object[] args)
        {
            if (!Info.isOpenLog) return;
            IXTALORLogger.LogInfo(format, args);
        }

        public static void LogWarning(object message)
        {
            if (!Info.isOpenLog) return;
            IXTALORLogger.LogWarning(message);
        }

        public static void LogWarning(string format, params object[] args)
        {
            if (!Info.isOpenLog) return;
            IXTALORLogger.LogWarning(format, args);
        }

        public static void LogError(object message)
        {
            if (!Info.isOpenLog) return;
            IXTALORLogger.LogError(message);
        }

        public static void LogError(string format, params object[] args)
        {
            if (!Info.isOpenLog) return;
            IXTALORLogger.LogError(format, args);
        }
    }
}
