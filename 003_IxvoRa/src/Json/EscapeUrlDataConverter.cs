/*
 * Percent-decodes JSON values when reading and percent-encodes them when writing, so the text is
 * stored escaped.
 */
using Newtonsoft.Json;
using System;
using System.Net.Http;

namespace IxvoRa.Json
{
    /// <summary>
    /// 反序列化转义
    /// </summary>
    public class EscapeUrlDataConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            // Accepts every type, so any member it is attached to gets this conversion.
            return true;
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.Value == null)
            {
                return null;
            }

            var result = reader.Value.ToString();
            // The token is read as text first, so "a%20b" becomes "a b".
            return Uri.UnescapeDataString(result);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value == null)
            {
                writer.WriteNull();
            }
            else
            {
                string v = value.ToString();
                // Non-strings go through ToString and are always written as an escaped JSON
                // string.
                writer.WriteValue(Uri.EscapeDataString(v));
            }
        }
    }

}
