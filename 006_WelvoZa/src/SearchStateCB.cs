using UnityEngine;

/// <summary>
/// A panel of the cardboard search window; the window shows one at a time.
/// </summary>
public class SearchStateCB : MonoBehaviour
{
    public virtual void Show()
    {
        gameObject.SetActive(true);
    }

    public virtual void Close()
    {
        gameObject.SetActive(false);
    }
}
