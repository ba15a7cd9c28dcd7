/*
 * Converts DateTime values to and from JSON numbers that count milliseconds since the Unix epoch.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace IxvoRa.Json
{
    public class MyUnixDateTimeConverter : DateTimeConverterBase
    {
        public static readonly DateTime baseTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// The epoch in local time, so a local DateTime minus it gives the elapsed milliseconds.
        /// </summary>
        public static readonly DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(baseTime);

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // A null value writes nothing.
            if (value != null)
            {
                var dateTime = (DateTime)value;

                writer.WriteRawValue(((long)(dateTime - startTime).TotalMilliseconds).ToString());
            }
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {

            // A null token reads as the UTC epoch.
            if (reader.Value == null)
            {
                return baseTime;
            }

            var time = baseTime;
            // The token must be an integer boxed as long. For 1000 the result is 00:00:01 UTC on 1
            // Jan 1970, then converted to local time.
            time = time.AddMilliseconds((long)reader.Value);

            return time.ToLocalTime();
        }
    }
}
