/*
 * Runs the account info page. On each show it fills the user ID from AccountManager's token data
 * and the device ID from the router when logged in, and leaves only the bare labels otherwise. Its
 * buttons hand password change and account cancellation to the router and step back through
 * WindowManager.
 */
using IxvoRa.Class;
using UnityEngine;
using UnityEngine.UI;

public class InfoWindow : WindowBase
{
    public Text userID;
    public Text equipmentID;
    public Button changePasswordBtn;
    public Button deleteAccountBtn;
    public Button backBtn;

    private void Start()
    {
        changePasswordBtn.onClick.AddListener(OnClickChangePasswordButton);
        deleteAccountBtn.onClick.AddListener(OnClickDeleteAccountButton);
        backBtn.onClick.AddListener(OnClickBackButton);
    }

    private void OnClickChangePasswordButton()
    {
        MGVRRouter.ChangePassword();
    }

    private void OnClickDeleteAccountButton()
    {
        MGVRRouter.CancelAccount();
    }

    private void OnClickBackButton()
    {
        Singleton<WindowManager>.Instance.ReturnToPrevious();
    }

    protected override void OnWindowShow()
    {
        // Both labels are rewritten on every show, so a logout between visits clears the old IDs
        // instead of leaving them on screen.
        if (SingletonSuperMono<AccountManager>.Instance.IsLogin)
        {
            userID.text = "用户ID：" + SingletonSuperMono<AccountManager>.Instance.secondTokenData.userId;
            equipmentID.text = "设备ID：" + MGVRRouter.GetDeviceUuid();
        }
        else
        {
            userID.text = "用户ID：";
            equipmentID.text = "设备ID：";
        }
    }
    protected override void OnWindowHide()
    {
    }

    public override void OnWindowResume()
    {
    }
    public override void OnWindowDestory()
    {
        Destroy(this.gameObject);
    }
}
