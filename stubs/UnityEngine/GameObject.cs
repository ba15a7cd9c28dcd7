// Stand-in for the Unity engine: GameObject with components, SetActive (OnEnable/OnDisable) and Find by name or path.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private bool activeSelfValue = true;
        internal bool keepOnLoad;
        internal int sceneHandle;
        internal bool asset;   // a loaded prefab: in no scene, never active in the hierarchy; Instantiate copies it

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, Type.EmptyTypes) { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            sceneHandle = SceneHandles.Active;
            Transform t = components.Any(c => typeof(RectTransform).IsAssignableFrom(c)) ? new RectTransform() : new Transform();
            Attach(t);
            foreach (Type c in components)
                if (!typeof(Transform).IsAssignableFrom(c)) AddComponent(c);
        }

        public Transform transform { get; private set; }
        public GameObject gameObject => this;
        public int layer { get; set; }
        public string tag { get; set; } = "Untagged";
        public bool isStatic { get; set; }
        public bool CompareTag(string t) => tag == t;
        public bool activeSelf => activeSelfValue;
        public bool activeInHierarchy => !destroyed && !asset && activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            // A destroyed object returns here without effect; in Unity, calling SetActive on a
            // destroyed GameObject throws a MissingReferenceException.
            if (activeSelfValue == value || destroyed) return;
            bool was = activeInHierarchy;
            activeSelfValue = value;
            bool now = activeInHierarchy;
            if (was != now) Activate(now);
        }

        // Sends Awake/OnEnable (or OnDisable) down the subtree whose active-in-hierarchy state changed.
        internal void Activate(bool active)
        {
            foreach (Component c in components.ToArray())
                if (c is Behaviour b) { if (active) b.OnBecameActive(); else b.OnBecameInactive(); }
            foreach (Transform child in transform.children.ToArray())
                if (child.gameObject.activeSelf) child.gameObject.Activate(active);
        }

        private void Attach(Component c)
        {
            c.gameObject = this;
            if (c is Transform t)
            {
                if (transform != null)
                {
                    t.CopyFrom(transform);
                    components.Remove(transform);
                    transform.destroyed = true;
                    Live.Remove(transform);
                }
                transform = t;
                components.Insert(0, t);
            }
            else components.Add(c);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (c is Behaviour b && activeInHierarchy) b.OnBecameActive();
            // Required components are added only after the new component is attached and, when
            // active, enabled; Unity adds them first, so they already exist when the new
            // component's Awake runs.
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type need in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
                    if (need != null && !need.IsAbstract && GetComponent(need) == null) AddComponent(need);
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
        public Component GetComponent(string type) => components.FirstOrDefault(c => !c.destroyed && c.GetType().Name == type);
        public bool TryGetComponent<T>(out T component) { component = GetComponent<T>(); return component != null; }
        public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();
        public Component[] GetComponents(Type type) => components.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray();
        public void GetComponents<T>(List<T> results) { results.Clear(); results.AddRange(GetComponents<T>()); }

        internal IEnumerable<GameObject> Subtree(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            yield return this;
            foreach (Transform child in transform.children.ToArray())
                foreach (GameObject g in child.gameObject.Subtree(includeInactive)) yield return g;
        }

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public Component GetComponentInChildren(Type type) => GetComponentInChildren(type, false);
        public Component GetComponentInChildren(Type type, bool includeInactive) =>
            Subtree(includeInactive).Select(g => g.GetComponent(type)).FirstOrDefault(c => c != null);
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => Subtree(includeInactive).SelectMany(g => g.GetComponents<T>()).ToArray();
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) { results.Clear(); results.AddRange(GetComponentsInChildren<T>(includeInactive)); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) =>
            Subtree(includeInactive).SelectMany(g => g.GetComponents(type)).ToArray();
        public T GetComponentInParent<T>() => GetComponentsInParent<T>().FirstOrDefault();
        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            for (Transform t = transform; t != null; t = t.parent)
                if (includeInactive || t.gameObject.activeInHierarchy) list.AddRange(t.gameObject.GetComponents<T>());
            return list.ToArray();
        }

        public void SendMessage(string methodName, object value = null) => EngineLoop.SendMessage(this, methodName, value);
        public void BroadcastMessage(string methodName, object value = null)
        {
            foreach (GameObject g in Subtree(false)) g.SendMessage(methodName, value);
        }

        internal static IEnumerable<GameObject> Roots() => Live.OfType<GameObject>().Where(g => !g.destroyed && !g.asset && g.transform.parent == null).ToList();

        // Finds an active object by name, or by a path "a/b/c" from a root.
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            if (name.Contains('/'))
            {
                string path = name.TrimStart('/');
                int slash = path.IndexOf('/');
                string rootName = slash < 0 ? path : path.Substring(0, slash);
                foreach (GameObject root in Roots())
                {
                    if (root.name != rootName || !root.activeInHierarchy) continue;
                    Transform t = slash < 0 ? root.transform : root.transform.Find(path.Substring(slash + 1));
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            return Roots().SelectMany(r => r.Subtree(false)).FirstOrDefault(g => g.name == name);
        }
        public static GameObject FindWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
        /// <summary>
        /// Any string is matched as is, so a tag that was never defined just finds nothing; Unity
        /// throws a UnityException for a tag that is not defined.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Roots().SelectMany(r => r.Subtree(false)).Where(g => g.tag == tag).ToArray();

        internal GameObject CloneTree(Dictionary<Object, Object> map)
        {
            var copy = (GameObject)CloneObject();
            map[this] = copy;
            copy.GetType().GetField(nameof(components), System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .SetValue(copy, new List<Component>());
            copy.keepOnLoad = false;
            copy.asset = false;
            copy.sceneHandle = SceneHandles.Active;
            copy.transform = null;
            foreach (Component c in components.Where(c => !c.destroyed))
            {
                Component cc = c.CloneComponent();
                map[c] = cc;
                copy.Attach(cc);
            }
            copy.transform.ClearChildren();
            foreach (Transform child in transform.children)
            {
                GameObject cg = child.gameObject.CloneTree(map);
                cg.transform.SetParentRaw(copy.transform);
            }
            return copy;
        }

        internal override void DestroyNow()
        {
            if (destroyed) return;
            if (activeInHierarchy) Activate(false);
            EngineLoop.Unregister(this);
            // As in the engine, the object's own OnDestroy runs while its children still stand.
            Transform[] children = transform.children.ToArray();
            foreach (Component c in components.ToArray()) c.DestroyNow();
            foreach (Transform child in children) child.gameObject.DestroyNow();
            transform.SetParentRaw(null);
            base.DestroyNow();
        }
    }

    // The scene that new objects belong to (see SceneManagement).
    internal static class SceneHandles
    {
        internal static int Active = 1;
    }
}
