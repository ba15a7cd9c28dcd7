// Stand-in for the Unity engine: Object with Unity's "== null" for destroyed objects, Instantiate, Destroy, Find.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Only four of Unity's HideFlags values exist in this stub; Unity's enum has more, such as
    /// HideInInspector and NotEditable.
    /// </summary>
    public enum HideFlags { None = 0, HideInHierarchy = 1, DontSave = 52, HideAndDontSave = 61 }

    public class Object
    {
        private static int nextId;
        internal static readonly List<Object> Live = new List<Object>();
        private readonly int id = ++nextId;
        internal bool destroyed;
        private string objectName;

        public Object() { Live.Add(this); }

        public virtual string name { get => objectName; set => objectName = value; }
        public HideFlags hideFlags { get; set; }
        public int GetInstanceID() => id;
        public override string ToString() => $"{name} ({GetType().Name})";
        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
        public override int GetHashCode() => id;

        private static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);

        // Destruction: at the end of the frame (Destroy) or at once (DestroyImmediate).
        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            EngineLoop.QueueDestroy(obj, t);
        }
        public static void DestroyImmediate(Object obj) => DestroyImmediate(obj, false);
        /// <summary>
        /// This stub ignores allowDestroyingAssets and destroys any object it is given; Unity
        /// refuses to destroy an asset unless this argument is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            if (IsNull(obj)) return;
            obj.DestroyNow();
        }
        internal virtual void DestroyNow() { destroyed = true; Live.Remove(this); }

        /// <summary>
        /// Given a child object, this stub marks its whole tree from the root; Unity only accepts
        /// root objects or components on root objects, and logs a warning for any other.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        public static Object[] FindObjectsOfType(Type type)
        {
            return Live.Where(o => !o.destroyed && type.IsInstanceOfType(o) &&
                (o is GameObject g ? g.activeInHierarchy : !(o is Component c) || c.gameObject.activeInHierarchy)).ToArray();
        }

        // Instantiate copies the object tree and its components' fields; references into the tree point at the copy.
        public static T Instantiate<T>(T original) where T : Object => (T)Copy(original, null, false);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Copy(original, parent, false);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Copy(original, parent, worldPositionStays);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Instantiate(original, position, rotation, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            T copy = (T)Copy(original, parent, false);
            Transform t = copy is GameObject g ? g.transform : (copy as Component)?.transform;
            if (t != null) { t.position = position; t.rotation = rotation; }
            return copy;
        }
        public static Object Instantiate(Object original) => Copy(original, null, false);
        public static Object Instantiate(Object original, Transform parent) => Copy(original, parent, false);

        private static Object Copy(Object original, Transform parent, bool worldPositionStays)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                Object plain = original.CloneObject();
                plain.name = original.name + "(Clone)";
                return plain;
            }
            var map = new Dictionary<Object, Object>();
            GameObject copy = source.CloneTree(map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Value is Component c) RemapFields(c, map);
            if (parent != null) copy.transform.SetParent(parent, worldPositionStays);
            if (copy.activeInHierarchy) copy.Activate(true);
            return original is GameObject ? copy : map[original];
        }

        internal Object CloneObject()
        {
            // MemberwiseClone copies every field, serialized or not; Unity's Instantiate copies
            // only serialized fields and leaves the other fields as a fresh instance has them.
            Object clone = (Object)MemberwiseClone();
            clone.ResetIdentity();
            return clone;
        }
        internal virtual void ResetIdentity()
        {
            typeof(Object).GetField(nameof(id), BindingFlags.Instance | BindingFlags.NonPublic).SetValue(this, ++nextId);
            destroyed = false;
            Live.Add(this);
        }

        private static void RemapFields(Component c, Dictionary<Object, Object> map)
        {
            var visited = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly && !typeof(Object).IsAssignableFrom(f.FieldType)) continue;
                    object value = f.GetValue(c);
                    if (value is Object o)
                    {
                        if (map.TryGetValue(o, out Object m)) f.SetValue(c, m);
                    }
                    else if (value is Array arr && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType()))
                    {
                        Array copy = (Array)arr.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object m)) copy.SetValue(m, i);
                        f.SetValue(c, copy);
                    }
                    else if (value is IList list && f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))
                    {
                        IList copy = (IList)Activator.CreateInstance(f.FieldType);
                        bool deep = IsSerialized(f);
                        foreach (object e in list)
                            copy.Add(e is Object eo && map.TryGetValue(eo, out Object m) ? m : deep && IsSerializablePlain(e) ? CopyPlain(e, visited) : e);
                        f.SetValue(c, copy);
                    }
                    else if (IsSerialized(f) && (IsSerializablePlain(value) || value is Array plainArr && IsSerializablePlainType(f.FieldType.GetElementType())))
                        f.SetValue(c, CopyPlain(value, visited));
                }
            }
        }

        // As Unity's Instantiate does, a serialized field holding a plain [Serializable] object (or an array of
        // them) gets its own deep copy, so the copy and the original do not share it.
        private static bool IsSerialized(FieldInfo f) => !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), true));
        private static bool IsSerializablePlain(object value) => value != null && IsSerializablePlainType(value.GetType());
        private static bool IsSerializablePlainType(Type t) =>
            t != null && t.IsClass && t != typeof(string) && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t) &&
            t.IsDefined(typeof(SerializableAttribute), false) && !(t.Namespace ?? "").StartsWith("System");

        private static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
        private static object CopyPlain(object value, Dictionary<object, object> visited)
        {
            // The visited map keeps a plain object that two fields share, or that refers back to
            // itself, shared in the copy; Unity serializes plain objects inline, so after
            // Instantiate two fields that shared one object hold separate copies unless the field
            // is marked [SerializeReference].
            if (visited.TryGetValue(value, out object done)) return done;
            if (value is Array arr)
            {
                Array a = (Array)arr.Clone();
                visited[value] = a;
                for (int i = 0; i < a.Length; i++)
                    if (IsSerializablePlain(a.GetValue(i))) a.SetValue(CopyPlain(a.GetValue(i), visited), i);
                return a;
            }
            object copy = memberwiseClone.Invoke(value, null);
            visited[value] = copy;
            for (Type t = value.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(copy);
                    if (v == null || f.FieldType.IsValueType) continue;
                    if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
                    {
                        IList l = (IList)Activator.CreateInstance(v.GetType());
                        foreach (object e in list) l.Add(IsSerializablePlain(e) ? CopyPlain(e, visited) : e);
                        f.SetValue(copy, l);
                    }
                    else if (IsSerializablePlain(v) || v is Array) f.SetValue(copy, CopyPlain(v, visited));
                }
            }
            return copy;
        }
    }
}
