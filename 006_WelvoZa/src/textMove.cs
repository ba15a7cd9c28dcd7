/*
 * Forwards pointer enter and exit on this UI element to a HistoryMarqueeItem or
 * DownloadMarqueeItem on its parent, so hovering it triggers that item's OnEnter or OnExit.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class textMove:MonoBehaviour,IPointerEnterHandler,IPointerExitHandler
{
    private HistoryMarqueeItem historyItem;
    private DownloadMarqueeItem downloadItem;
    
    // Start is called before the first frame update
    void Start()
    {
        // Both lookups run once. Either may be null, and the handlers call only the components
        // found.
        historyItem = transform.parent.transform.GetComponent<HistoryMarqueeItem>();
        downloadItem = transform.parent.transform.GetComponent<DownloadMarqueeItem>();
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (historyItem != null)
        {
            historyItem.OnEnter();
        }

        if (downloadItem != null)
        {
            downloadItem.OnEnter();
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (historyItem != null)
        {
            historyItem.OnExit();
        }

        if (downloadItem != null)
        {
            downloadItem.OnExit();
        }
    }
}
