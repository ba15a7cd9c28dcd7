// Stand-in for the Unity engine: UIBehaviour, the MonoBehaviour base of the UI components.
using System;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
        protected virtual void OnEnable() { }
        protected virtual void Start() { }
        protected virtual void OnDisable() { }
        protected virtual void OnDestroy() { }
        public virtual bool IsActive() => isActiveAndEnabled;
        protected virtual void OnValidate() { }
        protected virtual void Reset() { }
        protected virtual void OnRectTransformDimensionsChange() { }
        protected virtual void OnBeforeTransformParentChanged() { }
        protected virtual void OnTransformParentChanged() { }
        protected virtual void OnDidApplyAnimationProperties() { }
        protected virtual void OnCanvasGroupChanged() { }
        protected virtual void OnCanvasHierarchyChanged() { }
        public bool IsDestroyed() => this == null;

        internal override Component CloneComponent()
        {
            Component copy = base.CloneComponent();
            UIClone.Freshen(copy, typeof(UIBehaviour));
            return copy;
        }
    }

    // Instantiate copies fields one by one; the UI's own reference-type values must not be shared
    // between the original and the copy. Events come without runtime listeners and delegates are
    // not copied, as in Unity (neither is serialized).
    internal static class UIClone
    {
        internal static void Freshen(object copy, Type stopAt)
        {
            for (Type t = copy.GetType(); t != null && t != stopAt.BaseType; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(copy);
                    object fresh = v switch
                    {
                        UnityEventBase e => e.FreshCopy(),
                        RectOffset r => new RectOffset(r.left, r.right, r.top, r.bottom),
                        TextGenerator _ => new TextGenerator(),
                        Delegate _ => null,
                        _ => v,
                    };
                    if (!ReferenceEquals(fresh, v)) f.SetValue(copy, fresh);
                }
            }
        }
    }
}
