/*
 * Tests shared utilities that need no server: the Newtonsoft-based JSON serializer and its
 * converters, the XML serializer, the notification center and the frame-driven timer. The
 * constructor only touches World.DataDir, so World's static constructor runs and sets GAME_DATA
 * and GAME_SERVER before any singleton is used. Queued notifications and timers move forward only
 * when EngineLoop runs frames.
 */
using System;
using System.Collections.Generic;
using System.Text;
using IxvoRa.Class;
using IxvoRa.Json;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class UtilityTests
    {
        public UtilityTests() { _ = World.DataDir; }

        public class Payload
        {
            [JsonConverter(typeof(MyUnixDateTimeConverter))]
            public DateTime Expires { get; set; }

            [JsonConverter(typeof(EscapeUrlDataConverter))]
            public string videoUrl;

            /// <summary>
            /// A null "v" becomes 0, which replaces the initial 7, as the null-input test checks.
            /// </summary>
            [JsonProperty(PropertyName = "v")]
            [JsonConverter(typeof(ValueTypeNullToDefaultConverter))]
            public int value = 7;
        }

        public class Note
        {
            public string Title;
            public int Count;
        }

        class Message : AbstractNotificationMessage
        {
            public Message(string name) { messageName = name; }
        }

        [Fact]
        public void JsonSerializerRoundTripsUnixDateUrlAndNullableInt()
        {
            var json = Singleton<JsonObjectSerializer>.Instance;
            // 1000 s past startTime is written as 1000 × 1000 = 1000000 ms. The URL, with its
            // space and its %20, has to come back unchanged.
            var sent = new Payload { Expires = MyUnixDateTimeConverter.startTime.AddSeconds(1000), value = 5, videoUrl = "http://cdn.test/a b%20c.mp4" };
            string text = json.Serialize(sent);
            Assert.Contains("\"expires\":1000000", text); // camelCase, milliseconds since the epoch

            Payload back = json.Deserialize<Payload>(text);
            Assert.Equal(sent.Expires, back.Expires);
            Assert.Equal(5, back.value);
            Assert.Equal(sent.videoUrl, back.videoUrl);
        }

        [Fact]
        public void JsonReadsEscapedUrlNullsAndBadInput()
        {
            var json = Singleton<JsonObjectSerializer>.Instance;
            // A percent-escaped URL is unescaped on read.
            Payload p = json.Deserialize<Payload>("{\"videoUrl\":\"http%3A%2F%2Fcdn.test%2Fa%20b.mp4%3Fx%3D1\"}");
            Assert.Equal("http://cdn.test/a b.mp4?x=1", p.videoUrl);
            // Malformed JSON gives null instead of throwing.
            Assert.Null(json.Deserialize<Payload>("{not json"));
            // Asking for a string returns the input text as it is.
            Assert.Equal("{raw}", json.Deserialize<string>("{raw}"));

            // Error bodies are read with plain JsonConvert (RestException.GetError), so nulls reach the converters.
            p = JsonConvert.DeserializeObject<Payload>("{\"v\":null,\"Expires\":null}");
            Assert.Equal(0, p.value);
            // A null Expires becomes baseTime, a separate field from startTime.
            Assert.Equal(MyUnixDateTimeConverter.baseTime, p.Expires);
        }

        [Fact]
        public void XmlSerializerRoundTripsTextWithAndWithoutByteOrderMark()
        {
            var xml = Singleton<XmlObjectSerializer>.Instance;
            // The UTF-8 byte order mark as a string, put in front of the text to check that both
            // forms parse.
            string bom = Encoding.UTF8.GetString(Encoding.UTF8.GetPreamble());
            string text = xml.Serialize(new Note { Title = "a<b", Count = 3 });
            foreach (string content in new[] { text, bom + text })
            {
                Note back = xml.Deserialize<Note>(content);
                Assert.Equal("a<b", back.Title);
                Assert.Equal(3, back.Count);
            }
            // Empty input gives null.
            Assert.Null(xml.Deserialize<Note>(""));
        }

        [Fact]
        public void NotificationCenterDeliversImmediatelyAndQueuedOnNextUpdate()
        {
            var center = SingletonSuperMono<NotificationCenter>.Instance;
            var got = new List<AbstractNotificationMessage>();
            Action<AbstractNotificationMessage> handler = m => got.Add(m);
            center.AddObsever("nc.deliver", handler);

            var now = new Message("nc.deliver");
            center.PostNotification(now);
            // A plain post reaches the handler before PostNotification returns.
            Assert.Equal(new[] { now }, got);

            var later = new Message("nc.deliver");
            // A queued post is held until the next frame runs.
            center.PostNotification(later, PostMessageType.Queued);
            Assert.Single(got);
            EngineLoop.Frame();
            Assert.Equal(new[] { now, later }, got);

            // Removed so that the singleton keeps no handler from this test.
            center.RemoveObsever("nc.deliver", handler);
        }

        [Fact]
        public void NotificationCenterStopsDeliveringToRemovedObservers()
        {
            var center = SingletonSuperMono<NotificationCenter>.Instance;
            int first = 0, second = 0;
            Action<AbstractNotificationMessage> a = m => first++;
            Action<AbstractNotificationMessage> b = m => second++;
            center.AddObsever("nc.remove", a);
            center.AddObsever("nc.remove", b);

            center.RemoveObsever("nc.remove", a);
            center.PostNotification(new Message("nc.remove"));
            Assert.Equal((0, 1), (first, second));

            // Removing a handler that was never added leaves the last one in place.
            center.RemoveObsever("nc.remove", m => { });
            center.PostNotification(new Message("nc.remove"));
            Assert.Equal((0, 2), (first, second));

            center.RemoveObsever("nc.remove", b);
            center.PostNotification(new Message("nc.remove"), PostMessageType.Queued);
            EngineLoop.Frame();
            Assert.Equal((0, 2), (first, second));
            // Once the last handler is removed, the queued post reaches no one and the name is no
            // longer registered.
            Assert.False(center.hasEvent("nc.remove"));
        }

        [Fact]
        public void TimerFiresSetNumberOfTimesAsFramesRunAndResumesAfterPause()
        {
            // A frame is 1/30 s, so an interval of 0.08 s fires on the 3rd, 5th and 8th running frame.
            var fired = new List<long>();
            // Interval 0.08 s and 3 firings; the action receives the firing number 1, 2, 3.
            var timer = new IXTALORTimer(0.08f, 3);
            timer.AddAction(n => fired.Add(n));
            timer.Start();

            EngineLoop.Frames(2);
            Assert.Empty(fired);
            EngineLoop.Frame();
            Assert.Equal(new long[] { 1 }, fired);

            timer.Pause();
            // Paused frames do not count toward the interval.
            EngineLoop.Frames(10);
            Assert.Single(fired);

            timer.Start();
            EngineLoop.Frames(30);
            Assert.Equal(new long[] { 1, 2, 3 }, fired);
            // After its third firing the timer reports itself no longer valid.
            Assert.False(timer.isValid);
        }
    }
}
