/*
 * Plays the swipe sound through the shared audio controller each time this object is clicked.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class EventSystemAddNext : MonoBehaviour, IPointerClickHandler
{
    public void OnPointerClick(PointerEventData eventData)
    {
        Audiocontroller.Instance.PlayAudioByType(MyAduioType.Swipe);
    }
}
