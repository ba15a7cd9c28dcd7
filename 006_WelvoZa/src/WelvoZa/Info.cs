/*
 * Keeps a process-wide log switch and a version string, and routes all log calls through that
 * switch. Info.isOpenLog starts true and is changed through enableLog. Each Logger method reads it
 * on every call, so turning it off silences all six overloads at once without touching
 * LorroLin.MGPLogger.
 */
using ZalteRia;

namespace WelvoZa
{
    public class Info
    {
        /// <summary>
        /// Static, so one value is shared by every caller in the process; it is internal, so code
        /// outside the assembly must use enableLog.
        /// </summary>
        internal static bool isOpenLog = true;
        public static void enableLog(bool isOpen)
        {
            isOpenLog = isOpen;
        }

        public static string version
        {
            get => "1.0.0.0";
        }
    }

    /// <summary>
    /// Thin gate over LorroLin.MGPLogger: each method returns without formatting or forwarding
    /// anything while Info.isOpenLog is false.
    /// </summary>
    public static class Logger
    {
        public static void LogInfo(System.Object message)
        {
            if (Info.isOpenLog == false)
                return;
            LorroLin.MGPLogger.LogInfo(message);
        }

        public static void LogInfo(string format, params System.Object[] args)
        {
            if (Info.isOpenLog == false)
                return;
            LorroLin.MGPLogger.LogInfo(format, args);
        }
        public static void LogWarning(System.Object message)
        {
            if (Info.isOpenLog == false)
                return;
            LorroLin.MGPLogger.LogWarning(message);
        }

        public static void LogWarning(string format, params System.Object[] args)
        {
            if (Info.isOpenLog == false)
                return;
            LorroLin.MGPLogger.LogWarning(format, args);
        }
        public static void LogError(System.Object message)
        {
            if (Info.isOpenLog == false)
                return;
            LorroLin.MGPLogger.LogError(message);
        }

        public static void LogError(string format, params System.Object[] args)
        {
            if (Info.isOpenLog == false)
                return;
            LorroLin.MGPLogger.LogError(format, args);
        }
    }
}
