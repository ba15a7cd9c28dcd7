// Stand-in for the Unity engine: JsonUtility does real field-only JSON by handing on to Newtonsoft.Json
// with Unity's rules: public fields and [SerializeField] private fields of serializable types, no
// properties, Newtonsoft attributes ignored, null strings, arrays and serializable objects written as
// "", [] and an object of default values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class JsonUtility
    {
        private static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new UnityFieldResolver(),
            NullValueHandling = NullValueHandling.Include,
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            MissingMemberHandling = MissingMemberHandling.Ignore,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            DateParseHandling = DateParseHandling.None,
            FloatParseHandling = FloatParseHandling.Double,
            Error = (sender, e) =>
            {
                // A value that does not fit its field leaves the field as it was, as Unity does.
                if (e.ErrorContext.Error is JsonSerializationException && !(e.ErrorContext.Error is JsonReaderException) && e.ErrorContext.Member != null)
                    e.ErrorContext.Handled = true;
            },
        };
        private static readonly JsonSerializerSettings readSettings = new JsonSerializerSettings
        {
            ContractResolver = settings.ContractResolver,
            NullValueHandling = NullValueHandling.Ignore,
            ObjectCreationHandling = settings.ObjectCreationHandling,
            MissingMemberHandling = settings.MissingMemberHandling,
            ReferenceLoopHandling = settings.ReferenceLoopHandling,
            DateParseHandling = settings.DateParseHandling,
            FloatParseHandling = settings.FloatParseHandling,
            Error = settings.Error,
        };

        public static string ToJson(object obj) => ToJson(obj, false);
        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            Type t = obj.GetType();
            if (t.IsPrimitive || t.IsEnum || obj is string || obj is IEnumerable) return "{}";
            var sw = new StringWriter(System.Globalization.CultureInfo.InvariantCulture);
            using (var writer = new JsonTextWriter(sw) { Formatting = prettyPrint ? Formatting.Indented : Formatting.None, Indentation = 4 })
                JsonSerializer.Create(settings).Serialize(writer, obj);
            return sw.ToString();
        }

        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
        public static object FromJson(string json, Type type)
        {
            if (type == null) throw new ArgumentNullException(nameof(type));
            if (string.IsNullOrEmpty(json)) return null;
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type))
                throw new ArgumentException($"Cannot deserialize JSON to new instances of type '{type.Name}.'");
            try
            {
                return JsonConvert.DeserializeObject(json, type, readSettings);
            }
            catch (JsonReaderException e)
            {
                throw new ArgumentException("JSON parse error: " + e.Message, e);
            }
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (objectToOverwrite == null) throw new ArgumentNullException(nameof(objectToOverwrite));
            if (string.IsNullOrEmpty(json)) return;
            try
            {
                JsonConvert.PopulateObject(json, objectToOverwrite, readSettings);
            }
            catch (JsonReaderException e)
            {
                throw new ArgumentException("JSON parse error: " + e.Message, e);
            }
        }

        // Unity's serialization rules, applied to fields only.
        private sealed class UnityFieldResolver : DefaultContractResolver
        {
            protected override JsonConverter ResolveContractConverter(Type objectType) => null;

            protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
            {
                var list = new List<JsonProperty>();
                var chain = new List<Type>();
                for (Type t = type; t != null && t != typeof(object) && !(IsEngine(t) && typeof(Object).IsAssignableFrom(t)); t = t.BaseType)
                    chain.Insert(0, t);
                foreach (Type t in chain)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.IsInitOnly || f.IsNotSerialized || (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true))) continue;
                        if (!Serializable(f.FieldType, true) || list.Any(p => p.PropertyName == f.Name)) continue;
                        Type fieldType = f.FieldType;
                        JsonProperty p = base.CreateProperty(f, memberSerialization);
                        p.PropertyName = f.Name;
                        p.UnderlyingName = f.Name;
                        p.Readable = p.Writable = true;
                        p.Ignored = false;
                        p.Converter = null;
                        p.ItemConverter = null;
                        p.NullValueHandling = null;
                        p.DefaultValueHandling = null;
                        p.Required = Required.Default;
                        p.ShouldSerialize = null;
                        p.ValueProvider = new NullAsEmpty(p.ValueProvider, fieldType, !fieldType.IsValueType && !IsCollection(fieldType) &&
                            fieldType != typeof(string) && fieldType.GetConstructor(Type.EmptyTypes) != null && !Recursive(fieldType, new HashSet<Type>()));
                        list.Add(p);
                    }
                }
                return list;
            }

            private static bool IsCollection(Type t) => t.IsArray || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

            // Whether the type holds (through serialized fields) a field of its own type: Unity cuts such
            // chains off, so a null there stays null here.
            private static bool Recursive(Type t, HashSet<Type> seen)
            {
                if (!seen.Add(t)) return true;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (f.IsInitOnly || f.IsNotSerialized || (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true))) continue;
                    Type ft = f.FieldType.IsArray ? f.FieldType.GetElementType()
                        : f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>) ? f.FieldType.GetGenericArguments()[0] : f.FieldType;
                    if (!ft.IsPrimitive && !ft.IsEnum && ft != typeof(string) && Serializable(ft, false) && Recursive(ft, new HashSet<Type>(seen))) return true;
                }
                return false;
            }

            private static bool IsEngine(Type t) => t.Namespace != null && (t.Namespace == "UnityEngine" || t.Namespace.StartsWith("UnityEngine."));

            private static bool Serializable(Type t, bool allowCollection)
            {
                if (t.IsPrimitive && t != typeof(IntPtr) && t != typeof(UIntPtr)) return true;
                if (t == typeof(string) || t.IsEnum) return true;
                if (allowCollection && t.IsArray && t.GetArrayRank() == 1) return Serializable(t.GetElementType(), false);
                if (allowCollection && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0], false);
                if (t.IsArray || t.IsInterface || t.IsAbstract || t.IsPointer || typeof(Delegate).IsAssignableFrom(t)) return false;
                // Fields that hold engine objects are left out here. Unity writes them as an
                // object holding the instance ID.
                if (typeof(Object).IsAssignableFrom(t)) return false;
                // AnimationCurve is the only engine class kept here. Unity also serializes
                // Gradient, RectOffset and GUIStyle fields.
                if (IsEngine(t)) return t.IsValueType || t == typeof(AnimationCurve);
                if (t.Namespace != null && t.Namespace.StartsWith("System")) return false;
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Nullable<>)) return false;
                return t.IsDefined(typeof(SerializableAttribute), false);
            }
        }

        // Unity writes a null string as "", a null array or list as [] and a null object as one of default values.
        private sealed class NullAsEmpty : IValueProvider
        {
            private readonly IValueProvider inner;
            private readonly Type type;
            private readonly bool create;
            public NullAsEmpty(IValueProvider inner, Type type, bool create) { this.inner = inner; this.type = type; this.create = create; }
            public void SetValue(object target, object value) => inner.SetValue(target, value);
            public object GetValue(object target)
            {
                object v = inner.GetValue(target);
                if (v != null) return v;
                if (type == typeof(string)) return "";
                if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(type);
                return create ? Activator.CreateInstance(type) : null;
            }
        }
    }
}
