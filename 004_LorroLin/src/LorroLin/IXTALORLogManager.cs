/*
 * Holds the global logging settings and turns each call into a Unity console message and, when
 * file output is on, a timestamped line passed to IXTALORLogFileManager. Each message has to pass
 * the logger-enabled snapshot and the level filter, then gets a header naming its caller, taken
 * from the stack trace. The wrapper methods set m_bIsIndirectCall before delegating so the header
 * skips their extra frame, and GetLogPrefix clears it. File output needs SetFileOn(true) before
 * SetLogDirPath, and the rotation, pruning and clearing calls are ignored until the file manager
 * exists.
 */
using Debug = UnityEngine.Debug;
using System.Collections.Generic;
using System.Diagnostics;
using IxvoRa.Class;
using UnityEngine;
using System.Reflection;

namespace LorroLin
{
    internal class IXTALORLogManager : Singleton<IXTALORLogManager>
    {
        /// <summary>
        /// Copy of Unity's logEnabled taken in the constructor; later changes to that Unity setting
        /// are not seen here.
        /// </summary>
        private bool m_bLoggerEnabled;
        private bool m_bIsFileOn;

        /// <summary>
        /// Highest level still output; it starts at Silent, which lets through only messages logged
        /// at Silent itself.
        /// </summary>
        private IXTALORLogLevel m_eLogLevel;
        private IXTALORLogHeaderLevel m_eLogHeaderLevel;

        /// <summary>
        /// Created by SetLogDirPath; while it is null, nothing is written to file and the
        /// forwarding setters do nothing.
        /// </summary>
        private IXTALORLogFileManager m_pFileManager;

        private string m_msgPrefix = "[";
        private string m_msgTail = "] ";

        /// <summary>
        /// Set by wrapper methods so that GetLogPrefix reads one stack frame deeper; only
        /// GetLogPrefix clears it.
        /// </summary>
        private bool m_bIsIndirectCall;
        private Dictionary<IXTALORLogLevel, string> m_dLogColors;

        public IXTALORLogManager()
        {
            m_bLoggerEnabled = Debug.unityLogger.logEnabled;
            m_bIsFileOn = false;
            m_eLogLevel = IXTALORLogLevel.Silent;
            m_eLogHeaderLevel = IXTALORLogHeaderLevel.None;
            m_pFileManager = null;
            m_bIsIndirectCall = false;
            m_dLogColors = new Dictionary<IXTALORLogLevel, string>();
        }

        public void SetLogHeaderLevel(IXTALORLogHeaderLevel level)
        {
            m_eLogHeaderLevel = level;
        }

        public void SetFileOn(bool on)
        {
            m_bIsFileOn = on;
        }

        /// <summary>
        /// Only the first call after SetFileOn(true) has an effect: it creates the file manager and
        /// prunes the directory once, on this thread, with the default TimeAndSpace limits, since
        /// rotation setters called earlier found no manager.
        /// </summary>
        public void SetLogDirPath(string path)
        {
            if (m_bIsFileOn && m_pFileManager == null)
            {
                m_pFileManager = new IXTALORLogFileManager(path);

                if (m_pFileManager != null)
                {
                    m_pFileManager.ExcuteLru(null);
                }
            }
        }

        public void SetLogLevel(IXTALORLogLevel level)
        {
            m_eLogLevel = level;
        }

        /// <summary>
        /// Joins the parts with underscores, so ("Game", "1.0", "x") gives "Game_1.0_x", and logs
        /// it at Debug level, filtered like any Debug message.
        /// </summary>
        public void SetLogInfo(string productName, string appInfo, params string[] extraInfos)
        {
            string message = productName + "_" + appInfo;

            foreach (string item in extraInfos)
            {
                message += "_";
                message += item;
            }

            m_bIsIndirectCall = true;
            Log(IXTALORLogLevel.Debug, message);
        }

        public void SetLogOutByTime(int hour)
        {
            // Calls made before SetLogDirPath find no manager and are lost.
            if (m_pFileManager != null)
            {
                m_pFileManager.SetLogOutByTime(hour);
            }
        }

        public void SetLogOutBySpace(int amountSize, int maxFileSize)
        {
            if (m_pFileManager != null)
            {
                m_pFileManager.SetLogOutBySpace(amountSize, maxFileSize);
            }
        }

        public void Log(IXTALORLogLevel level, object message)
        {
            //禁止日志打断调试
            if (!m_bLoggerEnabled)
            {
                return;
            }

            //Silent | Info | Debug | Verbose
            if (level > m_eLogLevel)
            {
                // Levels run Silent < Error < Warning < Info < Debug < Verbose, so with Info set,
                // Warning (2) passes and Debug (4 > 3) returns here.
                return;
            }

            string logColor = GetLogColor(level);
            // The header is built only after both filters, so dropped messages never walk the
            // stack.
            string logHeader = GetLogPrefix();

            // Concatenating a null string adds nothing, so a null message leaves just the header.
            string output = logColor + logHeader +
                            (message != null ? message.ToString() : null) +
                            GetLogColorHtmlTag();

            // Error and Warning use the matching Unity calls; every other level, Silent included,
            // goes through Debug.Log.
            switch (level)
            {
                case IXTALORLogLevel.Error:
                    Debug.LogError(output);
                    break;
                case IXTALORLogLevel.Warning:
                    Debug.LogWarning(output);
                    break;
                default:
                    Debug.Log(output);
                    break;
            }

            if (m_bIsFileOn && m_pFileManager != null)
            {
                string fileMsg = System.DateTime.Now.ToString() + logHeader +
                    (message != null ? message.ToString() : null) + "\n";
                m_pFileManager.WriteToLogFile(fileMsg);
            }
        }

        /// <summary>
        /// Applies the same filters as Log; the header is joined into the format string itself, so
        /// only the caller's placeholders consume args, and the file line is formatted again with
        /// the same args.
        /// </summary>
        public void LogFormat(IXTALORLogLevel level, string format, params object[] args)
        {
            //禁止日志打断调试
            if (!m_bLoggerEnabled)
            {
                return;
            }

            //Silent | Info | Debug | Verbose
            if (level > m_eLogLevel)
            {
                return;
            }

            string logColor = GetLogColor(level);
            string logHeader = GetLogPrefix();

            switch (level)
            {
                case IXTALORLogLevel.Error:
                    Debug.LogErrorFormat(logColor + logHeader + format + GetLogColorHtmlTag(), args);
                    break;
                case IXTALORLogLevel.Warning:
                    Debug.LogWarningFormat(logColor + logHeader + format + GetLogColorHtmlTag(), args);
                    break;
                default:
                    Debug.LogFormat(logColor + logHeader + format + GetLogColorHtmlTag(), args);
                    break;
            }

            if (m_bIsFileOn && m_pFileManager != null)
            {
                string fileMsg = string.Format(System.DateTime.Now.ToString() + logHeader + format + "\n", args);
                m_pFileManager.WriteToLogFile(fileMsg);
            }
        }

        private string GetLogColor(IXTALORLogLevel level)
        {
            return "";
        }

        private string GetLogColorHtmlTag()
        {
            return "";
        }

        private string GetLogPrefix()
        {
            StackFrame[] stackFrames = new StackTrace().GetFrames();
            if (stackFrames == null || stackFrames.Length == 0)
            {
                return " ";
            }

            // Frame 0 is this method and frame 1 is Log or LogFormat, so for user code →
            // MGPLogger.Log → Log the user method is frame 3, and for user code →
            // MGPLogger.LogInfo → LogInfo → Log it is frame 4; a stack too shallow for that gives
            // a single space.
            int frameIndex = m_bIsIndirectCall ? 4 : 3;
            if (frameIndex > stackFrames.Length - 1)
            {
                return " ";
            }

            MethodBase method = stackFrames[frameIndex].GetMethod();
            if (method == null)
            {
                return " ";
            }
            string nameSpace = method.DeclaringType.Namespace;
            string className = method.DeclaringType.Name;
            string methodName = method.Name;

            string retStr = "";
            // For a caller MyNs.MyClass.Run, ClassName gives "[MyClass] ", ClassAndMethodName
            // "[MyClass_Run] " and All "[MyNs_MyClass_Run] ".
            switch (m_eLogHeaderLevel)
            {
                case IXTALORLogHeaderLevel.None:
                    retStr = " ";
                    break;

                case IXTALORLogHeaderLevel.SpaceName:
                    retStr = (nameSpace != null) ? m_msgPrefix + nameSpace + m_msgTail : " ";
                    break;

                case IXTALORLogHeaderLevel.ClassName:
                    retStr = (className != null) ? m_msgPrefix + className + m_msgTail : " ";
                    break;

                case IXTALORLogHeaderLevel.MethodName:
                    retStr = (methodName != null) ? m_msgPrefix + methodName + m_msgTail : " ";
                    break;

                case IXTALORLogHeaderLevel.ClassAndMethodName:
                    if (className != null)
                    {
                        retStr = m_msgPrefix + className;
                        if (methodName != null)
                        {
                            retStr = retStr + "_" + methodName + m_msgTail;
                        }
                        else
                        {
                            retStr = retStr + m_msgTail;
                        }

                    }
                    else if (methodName != null)
                    {
                        retStr = m_msgPrefix + methodName + m_msgTail;
                    }
                    else
                    {
                        retStr = " ";
                    }
                    break;

                case IXTALORLogHeaderLevel.All:
                    if (nameSpace != null)
                    {
                        retStr = m_msgPrefix + nameSpace;

                        if (className != null)
                        {
                            retStr = retStr + "_" + className;
                        }
                        if (methodName != null)
                        {
                            retStr = retStr + "_" + methodName;
                        }

                        retStr = retStr + m_msgTail;
                    }
                    else
                    {
                        // Without a namespace, All falls back to "[MyClass_Run] ".
                        if (className != null)
                        {
                            retStr = retStr + m_msgPrefix + className;
                        }
                        if (methodName != null)
                        {
                            retStr = retStr + "_" + methodName;
                        }

                        retStr = retStr + m_msgTail;
                    }
                    break;

                default:
                    retStr = " ";
                    break;
            }

            // Cleared here once the frame has been chosen.
            if (m_bIsIndirectCall)
            {
                m_bIsIndirectCall = false;
            }

            return retStr;
        }

        /// <summary>
        /// Logs at Warning only when the condition is false, and the Warning level filter still
        /// applies.
        /// </summary>
        public void Assert(bool condition, object message)
        {
            m_bIsIndirectCall = true;
            if (!condition)
            {
                Log(IXTALORLogLevel.Warning, message);
            }
        }

        public void AssertFormat(bool condition, string format, params object[] args)
        {
            m_bIsIndirectCall = true;
            if (!condition)
            {
                LogFormat(IXTALORLogLevel.Warning, format, args);
            }
        }

        public void LogInfo(object message)
        {
            m_bIsIndirectCall = true;
            Log(IXTALORLogLevel.Info, message);
        }

        public void LogInfoFormat(string format, params object[] args)
        {
            m_bIsIndirectCall = true;
            LogFormat(IXTALORLogLevel.Info, format, args);
        }

        public void LogWarning(object message)
        {
            m_bIsIndirectCall = true;
            Log(IXTALORLogLevel.Warning, message);
        }

        public void LogWarningFormat(string format, params object[] args)
        {
            m_bIsIndirectCall = true;
            LogFormat(IXTALORLogLevel.Warning, format, args);
        }

        public void LogError(object message)
        {
            m_bIsIndirectCall = true;
            Log(IXTALORLogLevel.Error, message);
        }

        public void LogErrorFormat(string format, params object[] args)
        {
            m_bIsIndirectCall = true;
            LogFormat(IXTALORLogLevel.Error, format, args);
        }

        /// <summary>
        /// Exception.ToString includes the type, message and stack trace, all logged as one Error
        /// entry.
        /// </summary>
        public void LogException(System.Exception e)
        {
            m_bIsIndirectCall = true;
            Log(IXTALORLogLevel.Error, e.ToString());
        }

        public void SetLruFlag(bool flag)
        {
            if (m_pFileManager != null)
            {
                m_pFileManager.SetLruFlag(flag);
            }
        }

        /// <summary>
        /// Ignored before SetLogDirPath; afterwards it closes the current file and deletes every
        /// file in the log directory.
        /// </summary>
        public void ClearLogFiles()
        {
            if (m_pFileManager != null)
            {
                m_pFileManager.ClearLogFiles();
            }
        }

        /// <summary>
        /// Wraps the color in a Unity rich-text tag, so "red" gives "&lt;color=red&gt;";
        /// Dictionary.Add throws ArgumentException when the level already has a color.
        /// </summary>
        public void SetLogColor(IXTALORLogLevel level, string color)
        {
            string value = "<color=" + color + ">";
            m_dLogColors.Add(level, value);
        }
    }
}
