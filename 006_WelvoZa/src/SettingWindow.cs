using IxvoRa.Class;
using UnityEngine.UI;

/// <summary>
/// 设置: back, and the sign-out (shown only when signed in) through the app's own sign-out,
/// LoginBusiness.Logout; after it the previous page (the user centre) shows signed out.
/// </summary>
public class SettingWindow : WindowBase
{
    public Button backBtn;
    public Button logoutBtn;

    private void Start()
    {
        backBtn.onClick.AddListener(OnClickBackButton);
        logoutBtn.onClick.AddListener(OnClickLogoutButton);
    }

    private void OnClickBackButton()
    {
        Singleton<WindowManager>.Instance.ReturnToPrevious();
    }

    private void OnClickLogoutButton()
    {
        Singleton<BusinessManager>.Instance.GetBusiness<LoginBusiness>(BusinessName.LoginBusiness).Logout();
        Singleton<WindowManager>.Instance.ReturnToPrevious();
    }

    protected override void OnWindowShow()
    {
        logoutBtn.gameObject.SetActive(SingletonSuperMono<AccountManager>.Instance.IsLogin);
    }

    protected override void OnWindowHide()
    {
    }
}
