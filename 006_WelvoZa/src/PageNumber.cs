/*
 * A page indicator that shows "current / total" with up and down buttons. SetData writes the text,
 * notifies OnPageNumChanged and enables only the buttons that have a page to move to. While the
 * component is enabled, C1 touch-pad up and down notifications become clicks on those buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using IxvoRa.Class;
public class PageNumber : BaseView
{
    public const string Prefb = "Widget/PageIndicator";

    public Button PageUpButton;
    public Button PageDownButton;
    public Text PageTip;
    public System.Action<int, int> OnPageNumChanged;

    public void SetData(int curPageIndex, int totalPage)
    {
        if (totalPage <= 0)
        {
            PageTip.text = string.Format("{0} / {1}", 0, 0);
        }
        else
        {
            // The index is zero-based, so page 0 of 5 reads "1 / 5".
            PageTip.text = string.Format("{0} / {1}", curPageIndex + 1, totalPage);
        }
        OnPageNumChanged?.Invoke(curPageIndex, totalPage);

        PageUpButton.interactable = true;
        PageDownButton.interactable = true;
        // One page or none disables both buttons. On the last page only the down button is
        // disabled, on the first page only the up button, and a middle page keeps both enabled.
        if (totalPage <= 1)
        {
            PageUpButton.interactable = false;
            PageDownButton.interactable = false;
            return;
        }
        if (curPageIndex + 1 >= totalPage)
        {
            PageDownButton.interactable = false;
            return;
        }
        if (curPageIndex <= 0)
        {
            PageUpButton.interactable = false;
            return;
        }
    }

    void OnEnable()
    {
        SingletonSuperMono<NotificationCenter>.Instance.AddObsever("NoloC1Controller_TouchPad", OnControllerTouchPad);
    }

    void OnDisable()
    {
        // The null-conditional skips removal when the NotificationCenter instance is null.
        SingletonSuperMono<NotificationCenter>.Instance?.RemoveObsever("NoloC1Controller_TouchPad", OnControllerTouchPad);
    }

    private void OnControllerTouchPad(AbstractNotificationMessage message)
    {

        if (message.messageName == "NoloC1Controller_TouchPad")
        {
            NoloC1ControllerTouchPadMessage touchPadMsg = (NoloC1ControllerTouchPadMessage)message;
            if (touchPadMsg.dirction == (int)NoloC1ControllerTouchPad.DirctionUp && PageUpButton.interactable)
            {
                PageUpButton.onClick.Invoke();
            }
            else if (touchPadMsg.dirction == (int)NoloC1ControllerTouchPad.DirctionDown && PageDownButton.interactable)
            {
                PageDownButton.onClick.Invoke();
            }
        }

    }
}
