using UnityEngine;

public abstract class ItemBase<T> : MonoBehaviour
{
    public T Data { get; set; }
    /// <summary>
    /// Data is never assigned here; implementations decide whether SetData stores it.
    /// </summary>
    public abstract void SetData(T data);
}
