/*
 * Turns UI pointer events into a click callback plus highlight hooks. A click invokes every
 * registered action, and pointer enter and exit call virtual state methods that subclasses can
 * override.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class BaseClick : MonoBehaviour,IPointerClickHandler,IPointerEnterHandler,IPointerExitHandler
{
    System.Action OnClick;

    public void RemoveAllListener()
    {
        OnClick = null;
    }

    public void AddListener(System.Action action)
    {
        // This is a multicast add, so registering the same action twice runs it twice per click.
        OnClick += action;
    }

    public virtual void OnHighLightedState()
    {

    }

    public virtual void OnNormalState()
    {

    }


    public void OnPointerClick(PointerEventData eventData)
    {
        OnClick?.Invoke();

    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        OnHighLightedState();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        OnNormalState();
    }
}
