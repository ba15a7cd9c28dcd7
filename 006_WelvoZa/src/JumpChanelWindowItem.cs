/*
 * Defines the title entry for a jump target and the item that displays it, a button whose labels
 * and page number come from SetData. Pressing swaps in the selected sprite and label, and
 * releasing or leaving the item restores the normal look. A click reports the stored page number
 * through the business manager's JumpPageNum.
 */
using IxvoRa.Class;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Entry for one jump target: the label text and the page number that a click reports.
/// </summary>
public class JumpChanelTitleData
{
    public string titleName;
    public int titlePage;
}

public class JumpChanelWindowItem : ItemBase<JumpChanelTitleData>, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
    public Button itemButton;
    public Image UnSelected;
    public Text ButtonName;
    public Text ButtonNameSelected;
    
    /// <summary>
    /// Set by SetData from titlePage; this is the value sent when the item is clicked.
    /// </summary>
    public int pageNum;

    public Sprite selectSp;
    public Sprite selectedSp;
    private void Awake()
    {
        itemButton.onClick.AddListener(OnItemClick);
    }
    private void OnDestroy()
    {
        itemButton.onClick.RemoveListener(OnItemClick);
    }

    
    // -------------event--------------

    void OnItemClick()
    {
        // Nothing happens when no handler is attached to JumpPageNum.
        Singleton<ChanelWindowBusinessManager>.Instance.JumpPageNum?.Invoke(pageNum);
    }


    public override void SetData(JumpChanelTitleData data)
    {
        // A null entry, such as the empty second slot of a final odd row, hides the item instead
        // of showing it.
        if (data == null)
        {
            gameObject.SetActive(false);
            return;
        }

        ButtonName.text = data.titleName;
        ButtonNameSelected.text = data.titleName;
        pageNum = data.titlePage;
        // The item starts in the unpressed look.
        UnSelected.sprite = selectSp;
        gameObject.SetActive(true);
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        UnSelected.sprite = selectedSp;
        ButtonName.gameObject.SetActive(false);
        ButtonNameSelected.gameObject.SetActive(true);
    }

    /// <summary>
    /// Release and exit both restore the normal sprite and label, so a press dragged off the item
    /// does not stay highlighted.
    /// </summary>
    public void OnPointerUp(PointerEventData eventData)
    {
        UnSelected.sprite = selectSp;
        ButtonName.gameObject.SetActive(true);
        ButtonNameSelected.gameObject.SetActive(false);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        UnSelected.sprite = selectSp;
        ButtonName.gameObject.SetActive(true);
        ButtonNameSelected.gameObject.SetActive(false);
    }
}
