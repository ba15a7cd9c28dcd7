/*
 * Fades a button header while the pointer is over it. On enter, the header text (if assigned) and
 * each image in ButtonHeadImages are set to white with alpha ColorAlhpa; on exit, they are set
 * back to white with alpha 1. Both handlers write the same set of graphics, so they must change
 * together.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class AnnouncementSubWindowRefleshButtonHeadEffect : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    /// <summary>
    /// Alpha used only on hover. Exit always restores alpha 1, whatever this value is.
    /// </summary>
    public float ColorAlhpa;
    public List<Image> ButtonHeadImages;
    public Text ButtonHeadText;

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (ButtonHeadText)
        {
            ButtonHeadText.color = new Color(255, 255, 255, ColorAlhpa);
        }

        if (ButtonHeadImages.Count > 0)
        {
            for (int i = 0; i < ButtonHeadImages.Count; i++) {
                ButtonHeadImages[i].color = new Color(255, 255, 255, ColorAlhpa);
            }
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (ButtonHeadText)
        {
            ButtonHeadText.color = new Color(255, 255, 255, 1f);
        }

        if (ButtonHeadImages.Count > 0)
        {
            for (int i = 0; i < ButtonHeadImages.Count; i++)
            {
                ButtonHeadImages[i].color = new Color(255, 255, 255, 1f);
            }
        }
    }
}
