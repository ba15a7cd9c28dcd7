/*
 * Generic response envelope with a code, a message, a typed body and a timestamp, plus a Json.NET
 * converter that maps that timestamp to and from epoch milliseconds.
 */
using System;
using IxvoRa;
using IxvoRa.Json;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ZalteRia
{
    [Serializable]
    public class BaseResponseEntity<T>
    {

        public int Code;

        public string Message;

        public T Body;

        [JsonConverter(typeof(MyUnixDateTimeConverter))]
        public DateTime TimeStamp;

        
    }

	public class MyUnixDateTimeConverter : DateTimeConverterBase
	{


		/// <summary>
		/// The Unix epoch in UTC; ReadJson returns it unchanged when the JSON value is null.
		/// </summary>
		public static readonly DateTime baseTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		/// <summary>
		/// The epoch shifted into the machine's local time zone, used as the zero point when
		/// writing.
		/// </summary>
		public static readonly DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(baseTime);


		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
		{
			if (value != null)
			{
				DateTime dateTime = (DateTime)value;
				// Writes the millisecond offset from the local epoch as a bare number; a null
				// value writes nothing.
				writer.WriteRawValue(((long)(dateTime - startTime).TotalMilliseconds).ToString());
			}
		}

		public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
		{
			if (reader.Value == null)
			{
				return baseTime;
			}
			DateTime baseTime1 = baseTime;
			// reader.Value is cast to long, so the token must be an integer; 1000 gives one second
			// past the UTC epoch, then converted to local time.
			baseTime1 = baseTime1.AddMilliseconds((long)reader.Value);
			return baseTime1.ToLocalTime();
		}
	}
}
