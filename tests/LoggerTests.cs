/*
 * Checks MGPLogger's file output in a logs folder under World.DataDir: its level filter and the
 * size rule that rolls to a new file. The constructor turns file logging on and sets the folder
 * before each test, and Dispose turns it off and silences the level, because the logger is static
 * and shared by all tests.
 */
using System;
using System.IO;
using System.Linq;
using LorroLin;
using Xunit;

namespace Tests
{
    public class LoggerTests : IDisposable
    {
        /// <summary>
        /// Static, so every test writes into and reads from the same folder.
        /// </summary>
        static readonly string LogDir = Directory.CreateDirectory(Path.Combine(World.DataDir, "logs")).FullName;

        public LoggerTests()
        {
            MGPLogger.SetLogFileOn(true);
            MGPLogger.SetLogDirPath(LogDir); // the file manager is made once, on the first call
        }

        public void Dispose()
        {
            MGPLogger.SetLogFileOn(false);
            MGPLogger.SetLogLevel(IXTALORLogLevel.Silent);
        }

        static string Read(string file)
        {
            // FileShare.ReadWrite lets the files be read while the logger still holds them open
            // for writing.
            using var stream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            return new StreamReader(stream).ReadToEnd();
        }

        static string[] LogFiles() => Directory.GetFiles(LogDir, "*.log").Select(Read).ToArray();

        [Fact]
        public void WritesMessagesAtOrAboveLevelToLogFileAndDropsTheRest()
        {
            // A fresh id per test keeps matches off lines left by earlier runs in the same folder.
            string id = Guid.NewGuid().ToString("N");
            MGPLogger.SetLogLevel(IXTALORLogLevel.Warning);
            MGPLogger.LogError("error " + id);
            MGPLogger.LogWarning("warning {0} {1}", id, 42);
            MGPLogger.LogInfo("info " + id);
            MGPLogger.Log(IXTALORLogLevel.Debug, "debug " + id);
            // Lines wait in the file stream's 4 KB buffer; a longer line pushes the earlier ones to disk.
            MGPLogger.LogError(id + new string('x', 5000));

            string all = string.Concat(LogFiles());
            Assert.Contains(" error " + id + "\n", all);
            Assert.Contains(" warning " + id + " 42\n", all);
            Assert.DoesNotContain("info " + id, all);
            Assert.DoesNotContain("debug " + id, all);
        }

        [Fact]
        public void SpaceRuleStartsNewFileWhenLineWouldPassMaxSize()
        {
            string id = Guid.NewGuid().ToString("N");
            MGPLogger.SetLogLevel(IXTALORLogLevel.Info);
            // With "a " plus the 32-char id the first line is 34 chars; b is 434 chars, past the
            // 300 the checks treat as the file cap.
            MGPLogger.SetLogOutBySpace(10, 300);
            MGPLogger.LogInfo("a " + id);
            string b = "b " + id + new string('b', 400);
            MGPLogger.LogInfo(b); // 400+ chars cannot join the file: the old one is closed, a new one opened
            MGPLogger.LogInfo("c " + id + new string('c', 400)); // closes b's file in turn

            string[] files = LogFiles();
            Assert.Contains(files, f => f.Contains("a " + id) && !f.Contains(b));
            // b's file must end in a space, b and a newline and hold one line: splitting on '\n'
            // gives that line and an empty tail.
            Assert.Contains(files, f => f.EndsWith(" " + b + "\n") && f.Split('\n').Length == 2);
        }
    }
}
