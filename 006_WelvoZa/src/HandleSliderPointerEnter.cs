/*
 * Enlarges the given rect to 1.5 times its size while the pointer is over this object and restores
 * unit scale on exit.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class HandleSliderPointerEnter : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public RectTransform rect;

    public void OnPointerEnter(PointerEventData eventData)
    {
        rect.localScale = 1.5f * Vector3.one;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        rect.localScale = Vector3.one;
    }
}
