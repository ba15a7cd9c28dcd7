/*
 * Reports pointer enter and exit to one handler as a flag, true on enter and false on exit, gated
 * by IsEnable. Disable greys the Image and switches off the Toggle component on the same object;
 * Enable reverses both.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class OnHighLightEvent : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    bool IsEnable = true;
    public EventTriggerListener.BoolDelegate onHighLight;

    public delegate void PointerEventDataDelegate(PointerEventData eventData);


    /// <summary>
    /// With DestroyEvent true, the old component is destroyed and a new one is added, so the
    /// returned listener has no handler and earlier handlers are dropped. Otherwise an existing one
    /// is reused.
    /// </summary>
    static public OnHighLightEvent Get(GameObject go,bool DestroyEvent=false)
    {
        OnHighLightEvent listener = go.GetComponent<OnHighLightEvent>();
        if (DestroyEvent)
        {
            if (listener)
                Destroy(listener);
            listener = go.AddComponent<OnHighLightEvent>();
        }
        else
        {
            if (!listener)
            {
                listener = go.AddComponent<OnHighLightEvent>();
            }
        }
        return listener;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (onHighLight != null && IsEnable)
        {
            onHighLight(gameObject, true);
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (onHighLight != null && IsEnable)
        {
            onHighLight(gameObject, false);
        }
    }
    
    public void Enable()
    {
        IsEnable = true;
        var test = GetComponent<Image>();
        if (test)
        {
            test.color = Color.white;
        }
        var toggle = GetComponent<Toggle>();
        if (toggle)
        {
            toggle.enabled = true;
        }
    }

    public void Disable()
    {
        // While disabled, enter and exit are ignored, so a highlight shown before Disable is not
        // cleared by a later exit.
        IsEnable = false;
        Image image = GetComponent<Image>();
        if (image)
        {
            image.color = Color.gray;
        }
        Toggle toggle = GetComponent<Toggle>();
        if (toggle)
        {
            toggle.enabled = false;
        }
    }

}
