/*
 * Checks what the statistics calls send by reading their log lines. The constructor hooks a log
 * handler and turns logging on, and Dispose turns both off again. xUnit makes a new instance for
 * each test, so each test sees only the lines its own calls produce. CustomEvents parses the JSON
 * part of each custom-event line for the asserts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LorroLin;
using Newtonsoft.Json.Linq;
using SolvaLin;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The adapter logs each payload as JSON before handing it to the Android bridge (a stand-in
    /// that drops it), so the log is where an event's fields are seen.
    /// </summary>
    public class StatisticsTests : IDisposable
    {
        readonly List<string> logs = new List<string>();

        public StatisticsTests()
        {
            // Reading DataDir runs World's static constructor, which sets GAME_DATA and
            // GAME_SERVER before any statistics code runs.
            _ = World.DataDir;
            Application.logMessageReceived += OnLog;
            MGPLogger.SetLogLevel(IXTALORLogLevel.Info);
            SolvaLin.Info.enableLog(true);
        }

        public void Dispose()
        {
            Application.logMessageReceived -= OnLog;
            SolvaLin.Info.enableLog(false);
            MGPLogger.SetLogLevel(IXTALORLogLevel.Silent);
        }

        /// <summary>
        /// The lock guards the list between this handler and the readers below.
        /// </summary>
        void OnLog(string message, string stack, LogType type) { lock (logs) logs.Add(message); }

        JObject[] CustomEvents()
        {
            // A matching line is parsed from its first '{' to its end, so text after the JSON
            // would make the parse fail.
            lock (logs)
                return logs.Where(l => l.Contains("CustomEevent {"))
                           .Select(l => JObject.Parse(l.Substring(l.IndexOf('{')))).ToArray();
        }

        [Fact]
        public void CustomEventReachesAdapterWithItsFields()
        {
            // @params is needed because params is a C# keyword.
            var ev = new SearchEvent { @params = new SearchEvent.EventParams { keyWord = "vr film", isVoice = "1", searchType = "hot" } };
            BraraTix.SendCustomEvent(ev);

            JObject sent = Assert.Single(CustomEvents());
            Assert.Equal("SEARCH_DATA", (string)sent["type"]);
            Assert.Equal("vr film", (string)sent["params"]["keyWord"]);
            Assert.Equal("1", (string)sent["params"]["isVoice"]);
            Assert.Equal("hot", (string)sent["params"]["searchType"]);
            // The event's own timestamp must come through unchanged.
            Assert.Equal(ev.eventTs, (string)sent["eventTs"]);
        }

        [Fact]
        public void LegaoShiftsIndexFillsProgramIdAndSetsProgramName()
        {
            // With an index of 0, a contentID of c9 and the name Show, the event goes out with
            // index 1, programId c9 and programName Show.
            BraraTix.Legao("{\"type\":\"click\",\"params\":{\"contentID\":\"c9\",\"index\":0}}", "Show");
            // With no index and no name argument, the event goes out with index -1, the given
            // programId p1 kept and no programName.
            BraraTix.Legao("{\"type\":\"click\",\"params\":{\"contentID\":\"c9\",\"programId\":\"p1\",\"programName\":\"json\"}}");

            JObject[] sent = CustomEvents();
            Assert.Equal(2, sent.Length);
            Assert.Equal("click", (string)sent[0]["type"]);
            Assert.Equal(1, (int)sent[0]["params"]["index"]);
            Assert.Equal("c9", (string)sent[0]["params"]["programId"]);
            Assert.Equal("Show", (string)sent[0]["params"]["programName"]);
            Assert.Equal(-1, (int)sent[1]["params"]["index"]);
            Assert.Equal("p1", (string)sent[1]["params"]["programId"]);
            Assert.Null((string)sent[1]["params"]["programName"]);
        }

        [Fact]
        public void LogCmSendsEmptyMobileAndTheSameStoredUuidEachTime()
        {
            // A null mobile is expected to be logged as an empty string. Both calls must log the
            // same 32-digit lowercase hex uuid.
            BraraTix.LogCM(null);
            BraraTix.LogCM("13800000000");

            string[] uuids, mobiles;
            lock (logs)
            {
                // Takes everything after "uuid: " (6 characters) or "mobile: " (8 characters) to
                // the end of the line.
                uuids = logs.Where(l => l.Contains("uuid: ")).Select(l => l.Substring(l.IndexOf("uuid: ") + 6)).ToArray();
                mobiles = logs.Where(l => l.Contains("logCM - mobile: ")).Select(l => l.Substring(l.IndexOf("mobile: ") + 8)).ToArray();
            }
            Assert.Equal(2, uuids.Length);
            Assert.Matches("^[0-9a-f]{32}$", uuids[0]);
            Assert.Equal(uuids[0], uuids[1]);
            Assert.Equal(new[] { "", "13800000000" }, mobiles);
        }
    }
}
