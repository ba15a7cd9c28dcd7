/*
 * Plays the enter sound when the pointer moves onto this object, on hover rather than on click.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class EventSystemAddSelect : MonoBehaviour, IPointerEnterHandler
{
    public void OnPointerEnter(PointerEventData eventData)
    {
        Audiocontroller.Instance.PlayAudioByType(MyAduioType.Enter);
    }
}
