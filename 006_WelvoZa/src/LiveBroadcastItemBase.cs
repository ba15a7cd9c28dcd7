using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Base of the cards on the live broadcast window. The card's second line scrolls while the
/// pointer is over the card and goes back to its start when the pointer leaves.
/// </summary>
public abstract class LiveBroadcastItemBase : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public RollText rollText;

    /// <summary>
    /// Called once by the owning sub window right after the card is created, before any SetData.
    /// A card whose scrolling line is not assigned takes the first RollText below it.
    /// </summary>
    public virtual void Initialized()
    {
        if (rollText == null)
        {
            rollText = GetComponentInChildren<RollText>(true);
        }
    }

    public virtual void OnPointerEnter(PointerEventData eventData)
    {
        if (rollText != null)
        {
            rollText.Begin(0f);
        }
    }

    public virtual void OnPointerExit(PointerEventData eventData)
    {
        if (rollText != null)
        {
            rollText.Reset();
        }
    }
}
