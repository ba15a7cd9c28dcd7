// Stand-in for the Unity engine: Resources gives blank placeholder prefabs (a GameObject holding the
// project class of the prefab, its serialized engine fields filled with blank objects) and blank assets;
// text assets read the file under Application.dataPath/Resources when there is one.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Resources
    {
        // Prefab (path or name) -> the project class its root holds, where the prefab name is not the class name.
        public static readonly Dictionary<string, string> Prefabs = new Dictionary<string, string>
        {
            ["Window/UserLoginWindow"] = "LoginWindow",
            ["SingleBtnDialog"] = "SingleButtonDialog",
            ["DoubleBtnDialog"] = "DoubleButtonDialog",
            ["DoubleBtnDialogBlack"] = "DoubleButtonDialog",
            ["SingleBtnDialogNew"] = "SingleButtonDialogFreeTip",
            ["SingleBtnDialogNew2"] = "SingleButtonDialogSendMsg",
            ["ActionSheet"] = "ActionSheetDialog",
            ["DatePicker"] = "DatePickerDialog",
            ["purchaseHistoryDialog"] = "PurchaseHistoryDialog",
            ["CancelableProgressDialog"] = "ProgressDialog",
            ["Prefab/PrefabTel/TelPolicy1"] = "TelPolicy1Script",
            ["Prefab/PrefabTel/TelPolicy2"] = "TelPolicy2Script",
            ["Prefab/PrefabTel/TelPolicy8"] = "TelPolicy8Script",
            ["Prefab/PrefabVR/Policy1"] = "TelPolicy1Script",
            ["Prefab/PrefabVR/Policy2"] = "TelPolicy2Script",
            ["Prefab/PrefabVR/Policy8"] = "TelPolicy8Script",
            ["Prefab/ToastCanvas"] = "ToastScript",
            ["Prefab/LivingUnStartPage"] = "LivingUnStartInfoUIManager",
            ["TwoMultiTwoH"] = "StylesItem",
        };

        private const int FillDepth = 4;
        private static readonly string[] TextExtensions = { ".txt", ".json", ".bytes", ".xml", ".csv", ".html", ".htm", ".yaml", ".fnt" };
        private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        private static Dictionary<string, List<Type>> typesByName;
        private static int assemblyCount;

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path) => Load(path, typeof(Object));
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (string.IsNullOrEmpty(path)) return null;
            Type type = systemTypeInstance ?? typeof(Object);
            string name = path.TrimEnd('/').Split('/').Last();
            string file = TextFile(path);
            // Loaded with no type, a path that names no project class and no file is a blank text asset.
            bool prefab = file == null && (type == typeof(Object) && PrefabClass(path, name, null) != null || type == typeof(GameObject)) || typeof(Component).IsAssignableFrom(type);
            // One prefab object a path, whatever type it is loaded as (as in Unity).
            string key = prefab ? path : path + "|" + type.FullName;
            loaded.TryGetValue(key, out Object cached);
            if (prefab)
            {
                var go = cached as GameObject;
                // Unity returns null when the prefab's root lacks the requested class. Here the
                // class is added to the cached prefab instead.
                if (go != null && typeof(Component).IsAssignableFrom(type) && go.GetComponent(type) == null && !type.IsAbstract && !type.ContainsGenericParameters)
                {
                    // Loaded as another class too, the one prefab of the path holds that class as well.
                    Fill(go.AddComponent(type), 0, new HashSet<Type> { type });
                }
                if (go == null || (typeof(Component).IsAssignableFrom(type) && go.GetComponent(type) == null))
                {
                    GameObject made = Prefab(path, name, typeof(Component).IsAssignableFrom(type) ? type : null);
                    if (made == null) return null;
                    loaded[key] = go = made;
                }
                return typeof(Component).IsAssignableFrom(type) ? go.GetComponent(type) : go;
            }
            if (cached != null) return cached;
            // A path with no asset behind it still gives a blank object here. Unity returns null
            // for it.
            Object asset = type == typeof(TextAsset) || type == typeof(Object)
                ? new TextAsset(file == null ? Array.Empty<byte>() : File.ReadAllBytes(file)) { name = name }
                : typeof(Object).IsAssignableFrom(type) && !type.IsAbstract ? Blank(type, name) : null;
            if (!ReferenceEquals(asset, null)) loaded[key] = asset;
            return asset;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            var op = new AsyncOperation();
            // The operation is already complete when it is returned. Unity's unload finishes over
            // later frames.
            op.Complete();
            return op;
        }

        public static void UnloadAsset(Object assetToUnload)
        {
            if (assetToUnload is GameObject || assetToUnload is Component)
                throw new ArgumentException("UnloadAsset may only be used on individual assets and can not be used on GameObject's / Components or AssetBundles");
            foreach (string k in loaded.Where(p => ReferenceEquals(p.Value, assetToUnload)).Select(p => p.Key).ToList()) loaded.Remove(k);
        }

        private static string TextFile(string path)
        {
            string root = Path.Combine(Application.dataPath, "Resources");
            if (!Directory.Exists(root)) return null;
            return TextExtensions.Select(e => Path.Combine(root, path + e)).FirstOrDefault(File.Exists);
        }

        // The prefab: an inactive-template GameObject named after the path's last part, holding its class.
        private static GameObject Prefab(string path, string name, Type wanted)
        {
            Type cls = PrefabClass(path, name, wanted);
            if (cls == null && wanted != null) return null;
            var root = new GameObject(name, typeof(RectTransform)) { asset = true, sceneHandle = 0 };
            if (cls != null)
            {
                Component c = root.AddComponent(cls);
                Fill(c, 0, new HashSet<Type> { cls });
            }
            return root;
        }

        private static Type PrefabClass(string path, string name, Type wanted)
        {
            bool Fits(Type t) => t != null && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters &&
                                 (wanted == null || wanted.IsAssignableFrom(t));
            string className = Prefabs.TryGetValue(path, out string c1) ? c1 : Prefabs.TryGetValue(name, out string c2) ? c2 : name;
            Type found = TypesNamed(className).FirstOrDefault(Fits);
            if (found == null && wanted != null && Fits(wanted)) found = wanted;
            return found;
        }

        // Project classes by name across the loaded assemblies (exact name first, then ignoring case).
        private static IEnumerable<Type> TypesNamed(string name)
        {
            Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
            if (typesByName == null || assemblyCount != assemblies.Length)
            {
                assemblyCount = assemblies.Length;
                typesByName = new Dictionary<string, List<Type>>(StringComparer.OrdinalIgnoreCase);
                foreach (Assembly a in assemblies.Where(a => !a.IsDynamic))
                {
                    Type[] types;
                    try { types = a.GetTypes(); }
                    catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                    foreach (Type t in types.Where(t => typeof(Component).IsAssignableFrom(t)))
                    {
                        if (!typesByName.TryGetValue(t.Name, out List<Type> list)) typesByName[t.Name] = list = new List<Type>();
                        list.Add(t);
                    }
                }
            }
            return typesByName.TryGetValue(name, out List<Type> found)
                ? found.OrderBy(t => t.Name == name ? 0 : 1).ThenBy(t => t.Namespace == null ? 0 : 1)
                : Enumerable.Empty<Type>();
        }

        private static bool IsEngineType(Type t) => t.Namespace != null && (t.Namespace == "UnityEngine" || t.Namespace.StartsWith("UnityEngine."));

        // Fills the serialized fields (public, or [SerializeField]) the way a prefab's would be: engine objects
        // get blank placeholders, other serializable fields the values Unity's serializer gives them.
        private static void Fill(Component c, int depth, HashSet<Type> chain)
        {
            for (Type t = c.GetType(); t != null && !IsEngineType(t); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized || (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true))) continue;
                    if (f.IsDefined(typeof(CompilerGeneratedAttribute), false)) continue;
                    object value = f.GetValue(c);
                    Type ft = f.FieldType;
                    if (value != null && !(value is Object o && o == null)) continue;
                    if (typeof(Object).IsAssignableFrom(ft))
                    {
                        Object placeholder = Placeholder(ft, f.Name, c.transform, depth, chain);
                        if (!ReferenceEquals(placeholder, null)) f.SetValue(c, placeholder);
                    }
                    else if (Plain(ft, 0) is object v) f.SetValue(c, v);
                }
            }
        }

        // The value Unity's serializer gives a serialized field that holds nothing: "", an empty array or
        // list, or a [Serializable] object whose own fields are filled the same way (to a limited depth).
        private static object Plain(Type ft, int depth)
        {
            if (ft == typeof(string)) return "";
            if (ft.IsArray && ft.GetArrayRank() == 1) return Array.CreateInstance(ft.GetElementType(), 0);
            if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(ft);
            if (depth >= 7 || !ft.IsClass || ft.IsAbstract || typeof(Object).IsAssignableFrom(ft) || typeof(Delegate).IsAssignableFrom(ft) ||
                !ft.IsDefined(typeof(SerializableAttribute), false) || (ft.Namespace ?? "").StartsWith("System") || ft.GetConstructor(Type.EmptyTypes) == null)
                return null;
            object o;
            try { o = Activator.CreateInstance(ft); }
            catch (TargetInvocationException) { return null; }
            for (Type t = ft; t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) &&
                        f.GetValue(o) == null && !typeof(Object).IsAssignableFrom(f.FieldType) && Plain(f.FieldType, depth + 1) is object v)
                        f.SetValue(o, v);
            return o;
        }

        private static Object Placeholder(Type type, string name, Transform parent, int depth, HashSet<Type> chain)
        {
            if (type == typeof(GameObject)) return Child(name, parent);
            if (typeof(Component).IsAssignableFrom(type))
            {
                if (type.IsAbstract || type.IsInterface || type.ContainsGenericParameters || IsSingleton(type)) return null;
                GameObject child = Child(name, parent);
                if (typeof(Transform).IsAssignableFrom(type)) return type.IsInstanceOfType(child.transform) ? child.transform : null;
                // A button, toggle or other selectable is drawn by an Image on its object, as the UI menu makes it.
                if (typeof(UnityEngine.UI.Selectable).IsAssignableFrom(type)) child.AddComponent<UnityEngine.UI.Image>();
                Component c = child.AddComponent(type);
                if (c is UnityEngine.UI.Selectable s) s.targetGraphic = child.GetComponent<UnityEngine.UI.Image>();
                if (!IsEngineType(type) && depth < FillDepth && !chain.Contains(type))
                    Fill(c, depth + 1, new HashSet<Type>(chain) { type });
                return c;
            }
            if (type.IsAbstract) type = type == typeof(Texture) ? typeof(Texture2D) : null;
            return type == null ? null : Blank(type, name);
        }

        // A prefab never holds a second instance of a singleton manager (SingletonMono<T> and the like).
        private static bool IsSingleton(Type type)
        {
            for (Type t = type.BaseType; t != null; t = t.BaseType)
                if (t.IsGenericType && t.Name.StartsWith("Singleton")) return true;
            return false;
        }

        private static GameObject Child(string name, Transform parent)
        {
            var go = new GameObject(name, typeof(RectTransform));
            go.transform.SetParentRaw(parent);
            return go;
        }

        // A blank asset of the type (texture, sprite, clip, material, font, ...).
        internal static Object Blank(Type type, string name) => Blank(type, name, 0);
        private static Object Blank(Type type, string name, int depth)
        {
            Object asset;
            if (type == typeof(Texture2D) || type == typeof(Texture)) asset = new Texture2D(2, 2);
            else if (type == typeof(AudioClip)) asset = new AudioClip();
            else if (type == typeof(TextAsset)) asset = new TextAsset("");
            else asset = Construct(type, depth);
            if (!ReferenceEquals(asset, null)) asset.name = name;
            return asset;
        }

        private static Object Construct(Type type, int depth)
        {
            MethodInfo create = type.GetMethod("Create", BindingFlags.Public | BindingFlags.Static, null,
                new[] { typeof(Texture2D), typeof(Rect), typeof(Vector2) }, null);
            if (create != null && type.IsAssignableFrom(create.ReturnType))
            {
                try { return (Object)create.Invoke(null, new object[] { new Texture2D(2, 2), new Rect(0, 0, 2, 2), new Vector2(0.5f, 0.5f) }); }
                catch (TargetInvocationException) { }
            }
            foreach (ConstructorInfo ctor in type.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                         .OrderBy(c => c.GetParameters().Length))
            {
                object[] args = ctor.GetParameters().Select(p =>
                    p.ParameterType == typeof(string) ? "" :
                    typeof(Object).IsAssignableFrom(p.ParameterType) && p.ParameterType != type && depth < 2 ? Blank(p.ParameterType, "", depth + 1) :
                    p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null).ToArray();
                try { return (Object)ctor.Invoke(args); }
                catch (TargetInvocationException) { }
            }
            var bare = (Object)RuntimeHelpers.GetUninitializedObject(type);
            bare.ResetIdentity();
            return bare;
        }
    }

    public class TextAsset : Object
    {
        private readonly byte[] content;
        public TextAsset() : this("") { }
        public TextAsset(string text) { content = System.Text.Encoding.UTF8.GetBytes(text ?? ""); }
        internal TextAsset(byte[] bytes) { content = bytes ?? Array.Empty<byte>(); }
        public string text => content.Length >= 3 && content[0] == 0xEF && content[1] == 0xBB && content[2] == 0xBF
            ? System.Text.Encoding.UTF8.GetString(content, 3, content.Length - 3) : System.Text.Encoding.UTF8.GetString(content);
        public byte[] bytes => content;
        public long dataSize => content.Length;
        public override string ToString() => text;
    }
}
