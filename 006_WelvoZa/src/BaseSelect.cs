/*
 * A base for selectable UI items: ChangeSelectState stores the flag and calls the subclass's
 * Select or UnSelect to change the visuals.
 */
using UnityEngine;

public abstract class BaseSelect : MonoBehaviour
{
    public bool IsSelected { get; set; } = false;

    protected abstract void Select();

    protected abstract void UnSelect();

    public void ChangeSelectState(bool state)
    {
        IsSelected = state;
        if (state)
            Select();
        else
            UnSelect();
    }
}
