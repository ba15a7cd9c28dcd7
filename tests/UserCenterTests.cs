/*
 * Checks that the user centre shows a signed-in user's nickname and membership term from the
 * server and hides the login button. It also checks that a native sign-in answer reaches the
 * listeners of "login_status_changed".
 */
using IxvoRa.Class;
using UnityEngine;
using Xunit;

namespace Tests;

public class UserCenterTests
{
    [Fact]
    public void SignedInUserCentreShowsTheServersNicknameAndMemberState()
    {
        World.StartApp();
        StartScene.UserCenterPrefab();
        // All three paths carry the user id uc-1, which must match the userId in the stored
        // sign-in below.
        World.Serve("user/v1/user-info/uc-1", "{'code':200,'body':{'data':{'sname':'Mia','userId':'uc-1'}}}");
        World.Serve("user/v1/member-info/uc-1", "{'code':200,'body':{'memberInfo':{'memberInfo':{'type':'bigvr','term':'2031-01-02 00:00:00','rights':{'isVip':true}}}}}");
        World.Serve("user/v1/member-contracts/uc-1", "{'code':200,'body':[]}");
        PlayerPrefs.SetString("SECONDARY_TOKEN_KEY", "{\"userId\":\"uc-1\",\"userToken\":\"t\"}");
        try
        {
            Singleton<WindowManager>.Instance.ShowPage(PageID.UserCenterWindow);
            var window = (UserCenterWindow)Singleton<WindowManager>.Instance.GetWindowFromPageID(PageID.UserCenterWindow);
            // The term 2031-01-02 00:00:00 is expected to show as the date alone.
            World.RunUntilAnswered(() => window.membertitleText2.text == "VR会员有效期：2031-01-02");
            Assert.Equal("Mia", window.UserNumber.text);
            // A signed-in user gets no login button.
            Assert.False(window.Login_Button.gameObject.activeSelf);
        }
        finally
        {
            PlayerPrefs.DeleteKey("SECONDARY_TOKEN_KEY");
        }
    }

    [Fact]
    public void NativeSignInAnswerReachesTheLoginStatusListeners()
    {
        World.StartApp();
        bool told = false;
        System.Action<AbstractNotificationMessage> listener = m => told = true;
        NotificationCenter.Instance.AddObsever("login_status_changed", listener);
        // The message is posted to all observers, and the test then runs frames until the listener
        // has been called.
        NotificationCenter.Instance.PostNotification(new LoginCallbaclMessage("{}", "1"), PostMessageType.ToAll);
        World.RunUntil(() => told);
        NotificationCenter.Instance.RemoveObsever("login_status_changed", listener);
    }
}
