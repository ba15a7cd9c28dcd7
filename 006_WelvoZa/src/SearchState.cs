using UnityEngine;

/// <summary>
/// A panel of the search window's phone layout (input, results, no result);
/// SearchWindow.ChangeCurrenState shows one at a time.
/// </summary>
public class SearchState : MonoBehaviour
{
    /// <summary>
    /// Runs each time the panel is about to open.
    /// </summary>
    public virtual void Init()
    {
    }

    public virtual void OpenCurrentPanel()
    {
        gameObject.SetActive(true);
    }

    public virtual void CloseCurrentPanel()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Runs after the panel closes, to drop what it built.
    /// </summary>
    public virtual void DestroyUIItem()
    {
    }
}
