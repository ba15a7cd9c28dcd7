/*
 * Json.NET converter for value types. It turns a JSON null into the type's default value.
 * Otherwise it coerces the token's raw value: enums go through Enum.Parse for names or
 * Enum.ToObject for numbers, and other types through Convert.ChangeType. A failed conversion is
 * logged and yields null. Writing hands the value straight to the writer.
 */
using Newtonsoft.Json;
using System;

namespace IxvoRa.Json
{
    public class ValueTypeNullToDefaultConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            // handle value type types only
            return objectType.IsValueType;
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.Value == null)
            {
                // For Nullable<T> targets, which are value types too, CreateInstance returns null,
                // so those stay null.
                return Activator.CreateInstance(objectType);
            }
            else
            {
                return ChangeType(reader.Value, objectType);
            }
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            writer.WriteValue(value);
        }

        public object ChangeType(object value, Type objectType)
        {
            if (value == null)
            {
                return null;
            }
            else
            {
                try
                {
                    // A Nullable<int> target converts as int.
                    var targetType = Nullable.GetUnderlyingType(objectType) ?? objectType;
                    if (targetType.IsEnum)
                    {
                        // For an enum with Red = 1, both the token "Red" and the number 1 give
                        // Red.
                        return value is string name ? Enum.Parse(targetType, name) : Enum.ToObject(targetType, value);
                    }
                    return Convert.ChangeType(value, targetType);
                }
                catch (Exception)
                {
                    Logger.LogError($"[ChangeType]:Failed to change object value '{value}' to object type '{objectType.Name}'");
                    return null;
                }
            }
        }
    }
}
