/*
 * Base class for list items that respond to the pointer and can report exposure. Releasing the
 * pointer fires the click callback with this item and its Data, then selects the item.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public abstract class ExposableItem<T> : ItemBase<T>,
    IPointerUpHandler, IPointerDownHandler,IExposableItem
    where T : WelvoZa.IExposable
{
    /// <summary>
    /// Empty by default; subclasses override it to report exposure under the given tag.
    /// </summary>
    public virtual void Expose(int pvTag)
    {
        
    }

    private System.Action<ExposableItem<T>, T> onItemClick;
    public System.Action<ExposableItem<T>, T> OnItemClick
    {
        get
        {
            return onItemClick;
        }
        set
        {
            if (value == null)
                onItemClick = null;
            else
            {
                // The setter wraps the handler, so the handler always receives this item as its
                // first argument whatever sender is passed. The getter returns the wrapper, not
                // the delegate that was assigned.
                onItemClick = (item,args) =>
                {
                    if (value != null) value(this,args);
                };
            }
        }
    }

    public virtual void OnPointerUp(PointerEventData eventData) { 
        if (onItemClick != null) onItemClick(this, Data); 
        Select();
    }

    public void OnPointerDown(PointerEventData eventData) { }
}
