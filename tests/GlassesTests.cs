using IxvoRa.Class;
using LANMETO.Engine;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Tests;

public class GlassesTests
{
    [Fact]
    public void GlassesModeSignedInShowsTheVrHomeAndTheChosenScreenSize()
    {
        World.StartApp();
        if (Object.FindObjectOfType<EventSystem>() == null) new GameObject("EventSystem", typeof(EventSystem));
        StartScene.GlassesStart();
        GameObject native = StartScene.GlassesScene();
        var token = new ZalteRia.LoginInfo { userId = "u9", userToken = "t", mobile = "13812345678" };
        PlayerPrefs.SetString("SECONDARY_TOKEN_KEY", JsonUtility.ToJson(token));
        SingletonSuperMono<AccountManager>.Instance.DetailUserInfo = null; // no user details loaded by an earlier test
        SingletonSuperMono<AccountManager>.Instance.MemberInfo = null;
        PlayerPrefs.SetInt("VRmodeOpen", 1); // as 眼镜模式 stores it before the main scene loads
        var mode = Object.Instantiate(Resources.Load<MainScenceModeManager>("MainScenceModeManager"));
        WindowManager windows = Singleton<WindowManager>.Instance;
        try
        {
            World.RunUntil(() => windows.GetCurrentPageId() == PageID.HomeWindow && LanmetoManager.SDK.IsVRMode);
            var home = (HomeWindow)windows.GetCurrentWindow();
            World.RunUntil(() => home.userNameTxt.text == "<color=#C6C6C6>138****5678</color>");

            // The headset page's screen sizes, as the host makes them.
            var menu = Object.Instantiate(Resources.Load<CardboardScreenSetMenu>("ScreenSetMenu"));
            for (int i = 0; i < 4; i++) menu.screenSetItems.Add(Object.Instantiate(Resources.Load<ScreenSetItem>("ScreenSetItem"), menu.transform));
            if (MediaPlayerManager.Instance == null) Object.Instantiate(Resources.Load<MediaPlayerManager>("MediaPlayerManager"));
            menu.Init();
            menu.screenSetItems[0].button.Press();
            Assert.Equal(new Vector3(1.8f, 1.8f, 1f), Helper.CardboardTVSize);
            menu.screenSetItems[3].button.Press();
            Assert.Equal(new Vector3(0.8f, 0.8f, 1f), Helper.CardboardTVSize);

            EngineLoop.Frame(); // the window's Start
            home.ExitBtn.Press();
            Assert.False(LanmetoManager.SDK.IsVRMode);
        }
        finally
        {
            PlayerPrefs.SetInt("VRmodeOpen", 0);
            PlayerPrefs.DeleteKey("SECONDARY_TOKEN_KEY");
            while (windows.windowStack.Count > 0) windows.GetWindowFromPageID(windows.windowStack.Pop())?.OnWindowDestory();
            Object.Destroy(mode.gameObject);
            Object.Destroy(native);
            EngineLoop.Frame();
        }
    }
}
