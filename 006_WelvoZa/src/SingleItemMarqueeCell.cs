/*
 * Marquee cell for a single data object: it stores the value given to SetData and passes it to the
 * click handler when the pointer is released. Its exposure step does nothing.
 */
using System;
using UnityEngine.EventSystems;
using UnityEngine;
using WelvoZa;
public class SingleItemMarqueeCell<D> : ExposableMarqueeCell<D>, 
    IPointerUpHandler where D : IExposable
{
    public D Data { get; private set;}

    public virtual void SetData(D data)
    {
        Data = data;
    }

    protected override void OnExposeItems(int pvtag){}

    private Action<D> onItemClick;
    /// <summary>
    /// Has the same name as the base OnItemClick and hides it; OnPointerUp reads only this wrapped
    /// handler, and setting null clears it.
    /// </summary>
    public Action<D> OnItemClick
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
                onItemClick = (args) =>
                {
                    if (value != null) value(args);
                };
            }
        }
    }

    public virtual void OnPointerUp(PointerEventData eventData) { if (onItemClick != null) onItemClick(Data); }
}
