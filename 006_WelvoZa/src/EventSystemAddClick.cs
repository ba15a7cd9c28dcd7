/*
 * Plays the click-up sound through the shared audio controller whenever the pointer clicks this
 * object.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class EventSystemAddClick : MonoBehaviour,IPointerClickHandler
{
    public void OnPointerClick(PointerEventData eventData)
    {
        Audiocontroller.Instance.PlayAudioByType(MyAduioType.ClickUp);
    }
}
