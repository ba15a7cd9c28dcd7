/*
 * Abstract Unity menu base: subclasses implement Init and Release, while Show only activates the
 * GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class BaseMenu : MonoBehaviour
{
    public abstract void Init();
    public abstract void Release();

    public virtual void Show()
    {
        gameObject.SetActive(true);
    }
}
