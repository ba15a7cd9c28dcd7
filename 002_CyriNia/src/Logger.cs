/*
 * Routes info, warning and error messages to LorroLin.MGPLogger, dropping each one when
 * Info.isOpenLog is false. The flag is read at call time, so Info.enableLog takes effect on the
 * next message. The format overloads pass the format string and args on without formatting them
 * here.
 */
namespace CyriNia
{
    public static class Logger
    {
        public static void LogInfo(object message)
        {
            if (!Info.isOpenLog){return;}
            LorroLin.MGPLogger.LogInfo(message);
        }

        public static void LogInfo(string format, params object[] args)
        {
            if (!Info.isOpenLog){return;}
            LorroLin.MGPLogger.LogInfo(format, args);
        }

        public static void LogWarning(object message)
        {
            if (!Info.isOpenLog){return;}
            LorroLin.MGPLogger.LogWarning(message);
        }

        public static void LogWarning(string format, params object[] args)
        {
            if (!Info.isOpenLog){return;}
            LorroLin.MGPLogger.LogWarning(format, args);
        }

        public static void LogError(object message)
        {
            if (!Info.isOpenLog){return;}
            LorroLin.MGPLogger.LogError(message);
        }

        public static void LogError(string format, params object[] args)
        {
            if (!Info.isOpenLog){return;}
            LorroLin.MGPLogger.LogError(format, args);
        }
    }
}
