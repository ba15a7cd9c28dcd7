/*
 * Turns EventSystem callbacks on one GameObject into public delegate fields that callers fill in.
 * Get returns the listener already on the object or adds one, so repeated calls share one instance
 * and its handlers. Each override runs its delegate only when one is set and IsEnable is true.
 * Disable silences them all and greys the object's Image, and Enable undoes both. Most delegates
 * receive just the GameObject, while onDrag, onBeginDragDate and onDragDate also get the
 * PointerEventData. No override calls the base method, so entries in the inherited EventTrigger
 * trigger list are not run for these events.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class EventTriggerListener : EventTrigger
{

    public delegate void VoidDelegate(GameObject go);
    /// <summary>
    /// These are plain delegate fields: assigning with = replaces any earlier handler, while +=
    /// chains handlers.
    /// </summary>
    public VoidDelegate onCancel;
    public VoidDelegate onDeselect;
    /// <summary>
    /// Runs on every drag movement, with the event data carrying the pointer position and delta.
    /// </summary>
    public VectorDelegate onDrag;
    public VoidDelegate onDrop;
    /// <summary>
    /// Runs at drag start together with onBeginDrag, after it.
    /// </summary>
    public VectorDelegate onBeginDragDate;
    public VoidDelegate onBeginDrag;
    public VoidDelegate onEndDrag;
    /// <summary>
    /// Although it sits with the drag handlers, this runs when the drag ends, after onEndDrag.
    /// </summary>
    public VectorDelegate onDragDate;
    public VoidDelegate onInitializePotentialDrag;
    public VoidDelegate onMove;
    public VoidDelegate onPointerClick;
    public VoidDelegate onPointerDown;
    public VoidDelegate onPointerEnter;
    public VoidDelegate onPointerExit;
    public VoidDelegate onPointerUp;
    public VoidDelegate onScroll;
    public VoidDelegate onSelect;
    public VoidDelegate onSubmit;
    public VoidDelegate onUpdateSelected;







    public delegate void VectorDelegate(GameObject go, PointerEventData eventData);
    /// <summary>
    /// Signature used by OnHighLightEvent for its enter/exit flag.
    /// </summary>
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void FloatDelegate(GameObject go, float delta);
    public delegate void KeyCodeDelegate(GameObject go, KeyCode key);
    public delegate void ObjectDelegate(GameObject go, GameObject obj);
    /// <summary>
    /// Needs a non-null GameObject; an existing listener is reused, so handlers set elsewhere stay
    /// in place.
    /// </summary>
    static public EventTriggerListener Get(GameObject go)
    {
        EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
        if (!listener)
        {
            listener = go.AddComponent<EventTriggerListener>();
        }
        return listener;
    }

    /// <summary>
    /// Shared gate for every override; it starts open, and only Enable and Disable change it.
    /// </summary>
    bool IsEnable = true;

    public override void OnBeginDrag(PointerEventData eventData)
    {
        if (onBeginDrag != null && IsEnable)
        {
            onBeginDrag(gameObject);
        }
        if (onBeginDragDate != null && IsEnable)
        {
            onBeginDragDate(gameObject, eventData);
        }
    }

    public override void OnCancel(BaseEventData eventData)
    {
        if (onCancel != null && IsEnable)
        {
            onCancel(gameObject);
        }
    }
    public override void OnDeselect(BaseEventData eventData)
    {
        if (onDeselect != null && IsEnable)
        {
            onDeselect(gameObject);
        }
    }
    public override void OnDrag(PointerEventData eventData)
    {
        if (onDrag != null && IsEnable)
        {
            onDrag(gameObject, eventData);
        }
    }
    public override void OnDrop(PointerEventData eventData)
    {
        if (onDrop != null && IsEnable)
        {
            onDrop(gameObject);
        }
    }
    public override void OnEndDrag(PointerEventData eventData)
    {
        if (onEndDrag != null && IsEnable)
        {
            onEndDrag(gameObject);
        }
        if (onDragDate != null && IsEnable)
        {
            onDragDate(gameObject, eventData);
        }
    }
    public override void OnInitializePotentialDrag(PointerEventData eventData)
    {
        if (onInitializePotentialDrag != null && IsEnable)
        {
            onInitializePotentialDrag(gameObject);
        }
    }
    public override void OnMove(AxisEventData eventData)
    {
        if (onMove != null && IsEnable)
        {
            onMove(gameObject);
        }
    }
    public override void OnPointerClick(PointerEventData eventData)
    {

        // Logs every click, even when disabled or when no handler is set.
        Debug.Log("OnPointerClick called.");
        if (onPointerClick != null && IsEnable)
        {
            onPointerClick(gameObject);
        }
    }
    public override void OnPointerDown(PointerEventData eventData)
    {
        if (onPointerDown != null && IsEnable)
        {
            onPointerDown(gameObject);
        }
    }
    public override void OnPointerEnter(PointerEventData eventData)
    {
        if (onPointerEnter != null && IsEnable)
        {
            onPointerEnter(gameObject);
        }
    }
    public override void OnPointerExit(PointerEventData eventData)
    {
        if (onPointerExit != null && IsEnable)
        {
            onPointerExit(gameObject);
        }
    }
    public override void OnPointerUp(PointerEventData eventData)
    {
        if (onPointerUp != null && IsEnable)
        {
            onPointerUp(gameObject);
        }
    }
    public override void OnScroll(PointerEventData eventData)
    {
        if (onScroll != null && IsEnable)
        {
            onScroll(gameObject);
        }
    }
    public override void OnSelect(BaseEventData eventData)
    {
        if (onSelect != null && IsEnable)
        {
            onSelect(gameObject);
        }
    }
    public override void OnSubmit(BaseEventData eventData)
    {
        if (onSubmit != null && IsEnable)
        {
            onSubmit(gameObject);
        }
    }
    public override void OnUpdateSelected(BaseEventData eventData)
    {
        if (onUpdateSelected != null && IsEnable)
        {
            onUpdateSelected(gameObject);
        }
    }

    public void Enable()
    {
        IsEnable = true;
        // Only an Image on this same object is tinted; children keep their colour. White leaves
        // the sprite untinted.
        Image image = GetComponent<Image>();
        if (image)
        {
            image.color = Color.white;
        }
    }

    public void Disable()
    {
        // Handlers stay assigned while disabled, so Enable restores them without re-registering.
        IsEnable = false;
        Image image = GetComponent<Image>();
        if (image)
        {
            image.color = Color.gray;
        }
    }
}
