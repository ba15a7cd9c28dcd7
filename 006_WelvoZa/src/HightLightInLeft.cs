/*
 * Shows the assigned highlight object while the pointer is over this element and hides it when the
 * pointer leaves.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Networking;
using WelvoZa;
using UnityEngine.UI;

public class HightLightInLeft : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public GameObject showImageInHourSelect;

    public void OnPointerEnter(PointerEventData eventData)
    {
        showImageInHourSelect.SetActive(true);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        showImageInHourSelect.SetActive(false);
    }
}
