/*
 * Forwards presses to a PlayerTimeSlider and tracks when the pointer is over this object. While it
 * is, isSliderEnter is set and the gaze cursor is hidden, or the controller render when a
 * controller is connected. Leaving restores that visual. CheckSeekTimeMoveStatus re-runs the enter
 * or exit logic from the current raycast result.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using IxvoRa.Class;

public class SeekTimeMove : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler
{
    public bool isSliderEnter = false;
    public PlayerTimeSlider timeSlider;
    RectTransform rt;
    bool isHide = false;

    public void OnPointerDown(PointerEventData eventData)
    {
        if (timeSlider != null)
        {
            timeSlider.OnPointerDown(eventData);
        }

    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        isSliderEnter = true;
        // The flag is set even when there is no controller environment; only the cursor change is
        // skipped.
        if (Singleton<SDKEnvironment>.Instance.GetControllerEnvironment() == null)
        {
            return;
        }
        if (!Singleton<SDKEnvironment>.Instance.GetControllerEnvironment().GetControllerConnectionState())
        {
            Singleton<SDKEnvironment>.Instance.GetHeadEnvironment().ShowGazeCursor(false);
        }
        else
        {
            Singleton<SDKEnvironment>.Instance.GetHeadEnvironment().ShowControllerRender(false);
        }
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        // An exit is ignored while the first raycast hit still has this object's name. In that
        // case isSliderEnter stays true and the cursor stays hidden.
        if (Singleton<SDKEnvironment>.Instance.GetInputEnvironment().GetRayCastObject().Count > 0 && Singleton<SDKEnvironment>.Instance.GetInputEnvironment().GetRayCastObject()[0] != null && Singleton<SDKEnvironment>.Instance.GetInputEnvironment().GetRayCastObject()[0].gameObject.name == gameObject.name)
        {
            return;
        }
        isSliderEnter = false;
        if (Singleton<SDKEnvironment>.Instance.GetControllerEnvironment() == null)
        {
            return;
        }
        if (!Singleton<SDKEnvironment>.Instance.GetControllerEnvironment().GetControllerConnectionState())
        {
            Singleton<SDKEnvironment>.Instance.GetHeadEnvironment().ShowGazeCursor(true);
        }
        else
        {
            Singleton<SDKEnvironment>.Instance.GetHeadEnvironment().ShowControllerRender(true);
        }
    }

    public void CheckSeekTimeMoveStatus()
    {
        if (Singleton<SDKEnvironment>.Instance.GetInputEnvironment().GetRayCastObject().Count > 0 && Singleton<SDKEnvironment>.Instance.GetInputEnvironment().GetRayCastObject()[0] != null && Singleton<SDKEnvironment>.Instance.GetInputEnvironment().GetRayCastObject()[0].gameObject.name == gameObject.name)
        {
            // Called with null event data. Neither handler reads its argument, so this only brings
            // the flag and the cursor back in line with the raycast.
            OnPointerEnter(null);
        }
        else
        {
            OnPointerExit(null);
        }
    }
}
