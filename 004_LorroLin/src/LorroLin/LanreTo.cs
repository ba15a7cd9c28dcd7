/*
 * Defines the log level and header level enums and MGPLogger, a static entry point that forwards
 * each call to the shared IXTALORLogManager instance. The overloads taking a format string and
 * params args send calls with no args down the plain message path and the rest down the format
 * path. Settings are kept in that one instance, so a setting made anywhere applies to every later
 * log call.
 */
using System;
using IxvoRa.Class;

namespace LorroLin
{
    /// <summary>
    /// Order matters: a message passes when its level is not above the configured one, so a larger
    /// value means more output.
    /// </summary>
    public enum IXTALORLogLevel : byte
    {
        Silent = 0,
        Error,
        Warning,
        Info,
        Debug,
        Verbose
    };

    /// <summary>
    /// Selects which caller names make up the message header; each value picks one case in the
    /// manager's header builder.
    /// </summary>
    public enum IXTALORLogHeaderLevel : byte {
        None               = 0,
        SpaceName,
        ClassName,
        MethodName,
        ClassAndMethodName,
        All,
        /// <summary>
        /// The header used while debugging: every part.
        /// </summary>
        Debug = All
    };

    /// <summary>
    /// Each method makes exactly one call into the manager, which keeps the fixed stack depth the
    /// header lookup relies on; adding a wrapping layer would change which frame is named as the
    /// caller.
    /// </summary>
    public class MGPLogger
    {
        public static void SetLogHeaderLevel(IXTALORLogHeaderLevel level)
        {
            Singleton<IXTALORLogManager>.Instance.SetLogHeaderLevel(level);
        }

        public static void SetLogFileOn(bool on)
        {
            Singleton<IXTALORLogManager>.Instance.SetFileOn(on);
        }

        /// <summary>
        /// Takes effect only after SetLogFileOn(true), and only the first path is used.
        /// </summary>
        public static void SetLogDirPath(string path)
        {
            Singleton<IXTALORLogManager>.Instance.SetLogDirPath(path);
        }

        public static void SetLogLevel(IXTALORLogLevel level)
        {
            Singleton<IXTALORLogManager>.Instance.SetLogLevel(level);
        }

        public static void SetLogInfo(string productName, string appInfo, params string[] extraInfos)
        {
            Singleton<IXTALORLogManager>.Instance.SetLogInfo(productName, appInfo, extraInfos);
        }

        /// <summary>
        /// Takes effect only once SetLogDirPath has created the file manager; the Time-only mode
        /// then replaces the combined default.
        /// </summary>
        public static void SetLogOutByTime(int hour)
        {
            Singleton<IXTALORLogManager>.Instance.SetLogOutByTime(hour);
        }

        public static void SetLogOutBySpace(int amountSize, int maxFileSize)
        {
            Singleton<IXTALORLogManager>.Instance.SetLogOutBySpace(amountSize, maxFileSize);
        }

        public static void Log(IXTALORLogLevel level, object message)
        {
            Singleton<IXTALORLogManager>.Instance.Log(level, message);
        }

        /// <summary>
        /// A plain string message binds to this overload with an empty args array; such calls are
        /// routed to the non-format path, so braces in the text are never parsed by string.Format.
        /// </summary>
        public static void Log(IXTALORLogLevel level, string format, params object[] args)
        {
            if (args.Length == 0)
            {
                Singleton<IXTALORLogManager>.Instance.Log(level, format);
                return;
            }

            Singleton<IXTALORLogManager>.Instance.LogFormat(level, format, args);
        }

        public static void Assert(bool condition, object message)
        {
            Singleton<IXTALORLogManager>.Instance.Assert(condition, message);
        }

        public static void Assert(bool condition, string format, params object[] args)
        {
            if (args.Length == 0)
            {
                Singleton<IXTALORLogManager>.Instance.Assert(condition, format);
                return;
            }

            Singleton<IXTALORLogManager>.Instance.AssertFormat(condition, format, args);
        }

        public static void LogInfo(object message)
        {
            Singleton<IXTALORLogManager>.Instance.LogInfo(message);
        }

        public static void LogInfo(string format, params object[] args)
        {
            if (args.Length == 0)
            {
                Singleton<IXTALORLogManager>.Instance.LogInfo(format);
                return;
            }

            Singleton<IXTALORLogManager>.Instance.LogInfoFormat(format, args);
        }

        public static void LogWarning(object message)
        {
            Singleton<IXTALORLogManager>.Instance.LogWarning(message);
        }

        public static void LogWarning(string format, params object[] args)
        {
            if (args.Length == 0)
            {
                Singleton<IXTALORLogManager>.Instance.LogWarning(format);
                return;
            }

            Singleton<IXTALORLogManager>.Instance.LogWarningFormat(format, args);
        }

        public static void LogError(object message)
        {
            Singleton<IXTALORLogManager>.Instance.LogError(message);
        }

        public static void LogError(string format, params object[] args)
        {
            if (args.Length == 0)
            {
                Singleton<IXTALORLogManager>.Instance.LogError(format);
                return;
            }

            Singleton<IXTALORLogManager>.Instance.LogErrorFormat(format, args);
        }

        public static void LogException(Exception e)
        {
            Singleton<IXTALORLogManager>.Instance.LogException(e);
        }

        //执行LRU
        public static void SetLruFlag(bool flag)
        {
            Singleton<IXTALORLogManager>.Instance.SetLruFlag(flag);
        }

        //清除日志记录文件
        public static void ClearLogFiles()
        {
            Singleton<IXTALORLogManager>.Instance.ClearLogFiles();
        }

        public static void SetLogColor(IXTALORLogLevel level, string color)
        {
            Singleton<IXTALORLogManager>.Instance.SetLogColor(level, color);
        }
    }
}
