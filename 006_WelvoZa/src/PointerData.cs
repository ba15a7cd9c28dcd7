/*
 * Pairs event data with a button; name is null without one.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public struct PointerData
{
    public PointerEventData eventData;
    public GameObject button;
    public string name { get { return button ? button.name : null; } }
}
