/*
 * Marquee cell holding several exposable child items found under its item container. Exposing the
 * cell exposes each found item in turn with the same tag.
 */
using System.Collections.Generic;
using WelvoZa;
public abstract class MultiItemMarqueeCell<T,D> : ExposableMarqueeCell<D> where T : IExposableItem where D:IExposable
{
    protected override void OnExposeItems(int pvtag)
    {
        int count = GetItemCount();

        for (int i = 0; i < count; i++)
        {
            T item = GetItem(i);
            if (item != null)
            {
                item.Expose(pvtag);
            }
        }
    }

    /// <summary>
    /// A single buffer that is refilled on every count, get or list call. GetItems returns this
    /// same list, so a later call changes what earlier callers hold.
    /// </summary>
    private List<T> _childrenHolder = new List<T>();
    public virtual int GetItemCount()
    {
        EnsureItemContainer();
        itemContainer.GetComponentsOnlyInChildren<T>(_childrenHolder);
        return _childrenHolder.Count;
    }

    public virtual T GetItem(int index)
    {
        EnsureItemContainer();
        itemContainer.GetComponentsOnlyInChildren<T>(_childrenHolder);
        // An index past the end returns default(T), which OnExposeItems skips when it is null.
        if (index >= _childrenHolder.Count)
            return default(T);
        return _childrenHolder[index];
    }
    
    public virtual  List<T> GetItems()
    {
        EnsureItemContainer();
        itemContainer.GetComponentsOnlyInChildren<T>(_childrenHolder);
        return _childrenHolder;
    }
}
