/*
 * Classifies each click as double, left or right and passes it to two optional handlers:
 * onPointerClick gets the object and the ClickType, and onPointerClick2 gets the raw event data.
 * Both are gated by the public IsEnable flag. Enable and Disable tint only this object's Image and
 * switch its Toggle. EnableAll and DisableAll tint every active Graphic on it and its children.
 * SetEnable changes the Selectable's interactable state without tinting.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class OnPointerClickEvent : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerDownHandler
{
    public bool IsEnable = true;

    public VoidDelegate onPointerClick;
    public PointerEventDataDelegate onPointerClick2;
    public bool MusicOn;
    public void OnPointerClick(PointerEventData eventData)
    {
        // Stays None for any click that is neither a pointer-0 double click nor a left or right
        // button click, such as a middle-button click.
        ClickType clickType = ClickType.None;
        // This test runs first, so a double click from pointer 0 is reported as DoubleClick before
        // the button checks.
        if (eventData.pointerId == 0 && eventData.clickCount == 2)
        {
            clickType = ClickType.DoubleClick;
        }
        else if (eventData.button == PointerEventData.InputButton.Left)
        {
            clickType = ClickType.Left;
        }
        else if (eventData.button == PointerEventData.InputButton.Right)
        {
            clickType = ClickType.Right;
        }

        // onPointerClick2 gets only the raw event data, not the computed type.
        if (onPointerClick != null && IsEnable)
        {
            onPointerClick(gameObject, clickType);
        }
        if (onPointerClick2 != null && IsEnable)
        {
            onPointerClick2(eventData);
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
    }

    public void OnPointerDown(PointerEventData eventData)
    {
    }

    static public OnPointerClickEvent Get(GameObject go)
    {
        OnPointerClickEvent listener = go.GetComponent<OnPointerClickEvent>();
        if (!listener)
        {
            listener = go.AddComponent<OnPointerClickEvent>();
        }

        return listener;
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


    public void EnableAll()
    {
        IsEnable = true;
        // GetComponentsInChildren includes this object itself but skips inactive children, so
        // objects activated later keep their old colour.
        Graphic[] gs = GetComponentsInChildren<Graphic>();
        foreach (var VARIABLE in gs)
        {
            VARIABLE.color = Color.white;
        }

        Toggle toggle = GetComponent<Toggle>();
        if (toggle)
        {
            toggle.enabled = true;
        }
    }

    public void DisableAll()
    {
        IsEnable = false;
        Graphic[] gs = GetComponentsInChildren<Graphic>();
        foreach (var VARIABLE in gs)
        {
            VARIABLE.color = Color.gray;
        }

        Toggle toggle = GetComponent<Toggle>();
        if (toggle)
        {
            toggle.enabled = false;
        }
    }

    public void SetEnable(bool value)
    {
        // Needs a Selectable such as a Button or Toggle on this object; unlike the other switches,
        // it leaves colours untouched.
        GetComponent<Selectable>().interactable = value;
        IsEnable = value;
    }


    /// <summary>
    /// Returns this so the call can be chained after Get. MusicOn is not read in this class.
    /// </summary>
    public OnPointerClickEvent SetMusic(bool ison)
    {
        MusicOn=ison;
        return this;
    }
    
    /// <summary>
    /// The default lets callers invoke the delegate with only the object, which then reports
    /// ClickType.None.
    /// </summary>
    public delegate void VoidDelegate(GameObject go, ClickType clickType = ClickType.None);

    public delegate void PointerEventDataDelegate(PointerEventData eventData);

    public delegate void PointerDelegate(PointerData data);

}
