// Stand-in for the Bugly crash reporter: BuglyAgent holds the settings it is given and reports nothing.
public enum LogSeverity { Log = 0, LogDebug = 1, LogInfo = 2, LogWarning = 3, LogAssert = 4, LogError = 5, LogException = 6 }

public static class BuglyAgent
{
    public static bool DebugMode { get; private set; }
    public static LogSeverity AutoReportLogLevel { get; private set; } = LogSeverity.LogError;
    public static bool ExceptionHandlerEnabled { get; private set; }
    public static string AppId { get; private set; }
    public static string UserId { get; private set; }

    public static void ConfigDebugMode(bool enable) => DebugMode = enable;
    public static void ConfigAutoReportLogLevel(LogSeverity level) => AutoReportLogLevel = level;
    /// <summary>
    /// This only sets the flag; no exception handler is installed.
    /// </summary>
    public static void EnableExceptionHandler() => ExceptionHandlerEnabled = true;
    public static void InitWithAppId(string appId) => AppId = appId;
    public static void SetUserId(string userId) => UserId = userId;
}
