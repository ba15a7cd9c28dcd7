/*
 * A cloud button that highlights on hover and sends the user to the app store when clicked. The
 * click builds a pointer event and clicks the bottom menu's ApptStore button with it. It then
 * switches the window controller to the app store page and queues an AppStoreMessage for the
 * message center.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class EventSystemCloudInteractive : CloudButtonBase, IPointerEnterHandler,IPointerExitHandler
{
    // Use this for initialization
    void Start()
    {
        Init();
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

        // Looks up the button named ApptStore among the children of the bottom menu group.
        Button btn = UiTools.GetComponentFromChildren<Button>(LormeroWindowsController.Instance.downMenuGroup.transform, "ApptStore");
        var tempPointEvent = new PointerEventData(EventSystem.current);
        tempPointEvent.position = btn.transform.GetComponent<RectTransform>().anchoredPosition;
        btn.OnPointerClick(tempPointEvent);

        LormeroWindowsController.Instance.OnGroupButtonClick(PageID.APP_STORE);

        // DispatchMessage defaults to Queued, so handlers run in a later MessageCenter.Update,
        // after this click has returned.
        MessageCenter.Instance.DispatchMessage(new AppStoreMessage());
    }

    public override void ChangeButtonShowType(ButtonShowType showType)
    {
        base.ChangeButtonShowType(showType);
    }
}
