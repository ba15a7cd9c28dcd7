/*
 * A cloud button that lights up while the pointer is over it. When clicked, it turns its own
 * highlight off, opens the cloud school page through the window manager and clears every highlight
 * in the bottom menu group.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using IxvoRa.Class;

public class EventSystemCloudImmerse : CloudButtonBase, IPointerEnterHandler, IPointerExitHandler
{
    // Use this for initialization
    void Start()
    {
        Init();
        // Adds ButtonClick to the base click event once, since Start runs once per component.
        OnButtonItemClick += ButtonClick;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        ChangeButtonLightType(ButtonLightType.ShowHightLight);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        ChangeButtonLightType(ButtonLightType.HideHighLight);
    }

    void ButtonClick()
    {
        ChangeButtonLightType(ButtonLightType.HideHighLight);
        Singleton<WindowManager>.Instance.ShowPage(PageID.CLOUDONSCHOOL);
        LormeroWindowsController.Instance.downMenuGroup.HideAllHighLight();        
    }

    public override void ChangeButtonShowType(ButtonShowType showType)
    {
        base.ChangeButtonShowType(showType);
    }
}
