using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Lets a button be chosen by gaze: while enabled, the pointer entering the button selects it and
/// leaving it drops the selection. Disabled, the button only reacts to clicks.
/// </summary>
public class VRButtonSelect : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public void OnPointerEnter(PointerEventData eventData)
    {
        // Pointer events still reach a disabled behaviour, so the check is made here.
        if (!enabled)
        {
            return;
        }

        Selectable selectable = GetComponent<Selectable>();
        if (selectable != null && selectable.interactable)
        {
            selectable.Select();
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (!enabled)
        {
            return;
        }

        if (EventSystem.current != null && EventSystem.current.currentSelectedGameObject == gameObject)
        {
            EventSystem.current.SetSelectedGameObject(null);
        }
    }
}
