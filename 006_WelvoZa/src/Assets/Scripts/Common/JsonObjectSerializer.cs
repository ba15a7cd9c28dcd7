/*
 * Converts objects to and from JSON text through Json.NET. Output uses camelCase property names,
 * while reading uses default settings and turns any parse error into default(T).
 */
using System;
using IxvoRa.Class;
using IxvoRa.Json;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.Xml.Serialization;

namespace Assets.Scripts.Common
{
    public class JsonObjectSerializer : Singleton<JsonObjectSerializer>, IObjectSerializer
    {

        private readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new CamelCasePropertyNamesContractResolver()
        };

        public T Deserialize<T>(string content)
        {
            // Strings pass through unparsed, so raw text can be requested as string.
            if (typeof(T) == typeof(string))
            {
                return (T)(object)content;
            }

            try
            {
                return JsonConvert.DeserializeObject<T>(content);
            }
            catch (Exception)
            {
                return default(T);
            }
        }

        public string Serialize<T>(T obj)
        {
            return JsonConvert.SerializeObject(obj, settings);
        }
    }

}
