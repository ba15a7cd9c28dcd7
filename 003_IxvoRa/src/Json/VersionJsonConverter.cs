/*
 * Converts System.Version to and from a JSON string. Reading parses the token text, mapping null
 * or empty to null. Writing emits the value's ToString wrapped in quotes. CanConvert accepts every
 * type, so this must only be attached where a Version is expected.
 */
namespace IxvoRa.Json
{
    using Newtonsoft.Json;
    using System;

    public class VersionJsonConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return true;
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.Value == null || reader.Value.ToString() == "")
                return null;
            else
                return new Version(reader.Value.ToString());
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value == null)
            {
                return;
            }
            else
            {
                writer.WriteRawValue(string.Format("\"{0}\"", value));
            }
        }
    }
}
