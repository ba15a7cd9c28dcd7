/*
 * Hover feedback for a dialog button: while the pointer is over it, the button image and its label
 * turn white at 0.8 alpha, and on exit they return to opaque white.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DialogButtonSelect : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public Image Confirm;
    public Text Text;
    private Color changeButtonColor;
    private Color changeTextColor;

    private void Start()
    {
        changeButtonColor = Confirm.color;
        changeTextColor = Text.color;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // Every channel is overwritten here, so the hover colour is white at 0.8 alpha whatever
        // colours the image and text had when Start read them.
        changeButtonColor.r = 1;
        changeButtonColor.g = 1;
        changeButtonColor.b = 1;
        changeButtonColor.a = 0.8f;
        Confirm.color = changeButtonColor;
        changeTextColor.r = 1;
        changeTextColor.g = 1;
        changeTextColor.b = 1;
        changeTextColor.a = 0.8f;
        Text.color = changeTextColor;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        // Exit restores opaque white rather than the colours captured in Start.
        changeButtonColor.r = 1;
        changeButtonColor.g = 1;
        changeButtonColor.b = 1;
        changeButtonColor.a = 1;
        Confirm.color = changeButtonColor;
        changeTextColor.r = 1;
        changeTextColor.g = 1;
        changeTextColor.b = 1;
        changeTextColor.a = 1;
        Text.color = changeTextColor;
    }
}
