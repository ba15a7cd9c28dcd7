/*
 * Presents the purchase history window as a dialog: showing activates the object, opens the window
 * and locks the screen to portrait, and hiding reverses this.
 */
using WelvoZa;
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;
using PurchaseHistoryWindow = MGP_CardBoard.Window.PurchaseHistoryWindow;

public class PurchaseHistoryDialog : DialogBase
{
    public PurchaseHistoryWindow purchaseHistoryWindow;


    public override void InitDialog()
    {
      

        
    }


    protected override void OnDialogHide()
    {
        // The window is closed while its object is still active, the reverse of the show order.
        purchaseHistoryWindow.HideWindow();
        gameObject.SetActive(false);
       
    }

    protected override void OnDialogShow()
    {
        gameObject.SetActive(true);
        purchaseHistoryWindow.ShowWindow();

        Screen.orientation = ScreenOrientation.Portrait;
    }

    public override void ReleaseDialog()
    {
       
    }


}
