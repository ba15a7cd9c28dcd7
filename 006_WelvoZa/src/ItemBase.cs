using UnityEngine;

public abstract class ItemBase<T> : MonoBehaviour
{
    public T Data { get; set; }

    /// <summary>
    /// Position of the item in its list, set by the list that binds it.
    /// </summary>
    public int Index { get; set; }

    private bool _selected;

    public bool IsSelected()
    {
        return _selected;
    }

    public void Select()
    {
        _selected = true;
        OnSeleted();
    }

    public void Deselect()
    {
        _selected = false;
        OnDeseleted();
    }

    protected virtual void OnSeleted() { }

    protected virtual void OnDeseleted() { }

    /// <summary>
    /// Data is never assigned here; implementations decide whether SetData stores it.
    /// </summary>
    public abstract void SetData(T data);
}
