using UnityEngine;

/// <summary>
/// Makes and binds the cards of a component for the page cells, which know neither card nor row type.
/// </summary>
public interface ICompAdapter
{
    GameObject CreateItem(Transform itemContainer, int index);

    void BindItem(GameObject item, object data, int index);
}

/// <summary>
/// Typed adapter: T is the card view, D the row.
/// </summary>
public interface ICompAdapter<T, D> : ICompAdapter
{
    new T CreateItem(Transform itemContainer, int index);

    void BindItem(T item, D data, int index);
}
