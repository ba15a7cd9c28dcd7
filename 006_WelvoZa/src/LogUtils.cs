/*
 * Writes debug log lines through Unity's logger, splitting long messages into chunks of at most
 * 800 characters.
 */
using System.Diagnostics;
using UnityEngine;

public class LogUtils {
    static bool isShowLog = true;
    
    /// <summary>
    /// 打印日志
    /// </summary>
    /// <param name="logStr">Log string.</param>
    public static void Log(string logStr) {
        if (!isShowLog)
            return;
        // Each recursive call peels off 800 characters, so a 1900-character message logs as 800,
        // 800 and 300.
        if (logStr.Length > 800) {
            UnityEngine.Debug.Log(logStr.Substring(0, 800));
            Log(logStr.Substring(800, logStr.Length - 800));
        }
        else {
            UnityEngine.Debug.Log(logStr);
        }
    }

    /// <summary>
    /// 格式化打印日志
    /// </summary>
    /// <param name="logStr">Log string.</param>
    public static void LogFormat(string logStr, params object[] args) {
        logStr = string.Format(logStr, args);
        Log(logStr);
    }
}
