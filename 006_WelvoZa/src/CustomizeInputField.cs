/*
 * An InputField that raises OnClickDown after the base pointer-down handling, so other code can
 * react to presses.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class CustomizeInputField : InputField,IPointerDownHandler
{
    public Action OnClickDown;

    public override void OnPointerDown(PointerEventData eventData)
    {
        base.OnPointerDown(eventData);
        OnClickDown?.Invoke();
    }
}
