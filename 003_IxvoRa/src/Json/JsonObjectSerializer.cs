/*
 * Converts objects to and from JSON text through Newtonsoft.Json, camel-casing property names when
 * writing.
 */
using IxvoRa.Class;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace IxvoRa.Json
{
    public class JsonObjectSerializer:Singleton<JsonObjectSerializer>, IObjectSerializer
    {
        private readonly JsonSerializerSettings settings = new JsonSerializerSettings()
        {
            ContractResolver = new CamelCasePropertyNamesContractResolver()
        };


        public T Deserialize<T>(string content)
        {
            // Reading uses its own settings that skip nulls, not the camel-case settings used for
            // writing.
            var setting = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore };//过滤 空类型 
            // A requested string type is returned as the raw text without parsing.
            if (typeof(T) == typeof(string))
            {
                return (T)(object)content;
            }
            try
            {
                return JsonConvert.DeserializeObject<T>(content, setting);
            }
            catch (System.Exception e)
            {
                // Parse failures are logged and yield default: null for reference types, zero for
                // value types.
                Logger.LogError(e);
                return default;
            }
        }

        public string Serialize<T>(T obj)
        {
            return JsonConvert.SerializeObject(obj, settings);
        }
    }
}
