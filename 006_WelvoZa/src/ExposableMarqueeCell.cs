/*
 * Marquee cell that works out a page tag when it becomes visible: from the nearest IPagePresenter
 * parent, else the nearest WindowBase parent, else 0. It caches the tag and exposes its items.
 * Expose does nothing while the cell is not user-visible and otherwise hands the work to the
 * subclass's OnExposeItems.
 */
using System;
using WelvoZa;
using UnityEngine; 
using IxvoRa.Class;

public abstract class ExposableMarqueeCell<D> : MarqueeCellBase where D : IExposable
{
    public Action<D> OnItemClick
    {
        get;
        set;
    }

    public Transform itemContainer;

    protected int _pvTag;
    protected override void OnUserVisible(bool activeChange)
    {
        var tmp = gameObject.GetComponentInParent<IPagePresenter>();
        if (tmp != null)
        {
            _pvTag = tmp.PvTag();
        }
        else
        {
            var windowBase = gameObject.GetComponentInParent<WindowBase>();
            if (windowBase != null)
                _pvTag = windowBase.PvTag();
            else
                _pvTag = 0;
        }

        Expose(_pvTag);
    }

    /// <summary>
    /// Uses the tag cached by the last OnUserVisible call; before that call the tag is 0.
    /// </summary>
    public void ExposeItems()
    {
        Expose(_pvTag);
    }

    public override void Expose(int pvTag)
    {
        if(!IsUserVisible())
            return;
        OnExposeItems(pvTag);
    }
    
    protected abstract void OnExposeItems(int pvTag);

    /// <summary>
    /// Falls back to the cell's own transform when no container is assigned, so item lookups always
    /// have a transform to search.
    /// </summary>
    protected virtual void EnsureItemContainer()
    {
        if (!itemContainer)
        {
            itemContainer = gameObject.transform;
        }
    }
}
