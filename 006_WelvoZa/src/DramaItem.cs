/*
 * Selectable episode item keyed by an int that shows a playing icon and disables its button while
 * selected, and tints its name while the pointer hovers over it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DramaItem : SelectItem<int> ,IPointerEnterHandler, IPointerExitHandler
{
    public Button button;
    
    public Image PlayingIcon;

    //指针进入时 文字颜色
    public Color PointerEnterColor;

    protected override void Select()
    {
        base.Select();
        PlayingIcon.gameObject.SetActive(true);
    }
    protected override void UnSelect()
    {
        base.UnSelect();
        PlayingIcon.gameObject.SetActive(false);
    }

    public override void SetSelectState(bool isSelect)
    {
        base.SetSelectState(isSelect);
        button.interactable = !isSelect;
    }



    public void OnPointerEnter(PointerEventData eventData)
    {
        // Checks interactable because SetSelectState turns it off for the selected item, so hover
        // and exit leave that item's name color alone.
        if (button.interactable)
        {
            Name.color = PointerEnterColor;
        }
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        if (button.interactable)
        {
            Name.color = NormalColor;
        }
    }
}
