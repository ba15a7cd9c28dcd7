/*
 * One end-to-end test of glasses mode while signed in. It starts the app and the glasses scene,
 * stores a token and the VR flag, and serves a small navigation, page and group tree. It then
 * loads the mode manager and waits for the home window in VR mode with the masked phone number and
 * two cards. The same test checks two screen sizes and that the exit button leaves VR mode. The
 * finally block resets the flag and token, destroys every window still on the stack and the
 * objects the test made, and runs a frame so the destruction takes effect.
 */
using IxvoRa.Class;
using LANMETO.Engine;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Tests;

public class GlassesTests
{
    /// <summary>
    /// Writes JSON with single quotes for readability; Ok("{}") gives {"code":200,"body":{}}.
    /// </summary>
    static string Ok(string body) => ("{'code':200,'body':" + body + "}").Replace('\'', '"');

    [Fact]
    public void GlassesModeSignedInShowsTheVrHomesPageCardsAndTheChosenScreenSize()
    {
        World.StartApp();
        // An EventSystem is made only if none exists, as an earlier test may have left one.
        if (Object.FindObjectOfType<EventSystem>() == null) new GameObject("EventSystem", typeof(EventSystem));
        StartScene.GlassesStart();
        GameObject native = StartScene.GlassesScene();
        var token = new ZalteRia.LoginInfo { userId = "u9", userToken = "t", mobile = "13812345678" };
        PlayerPrefs.SetString("SECONDARY_TOKEN_KEY", JsonUtility.ToJson(token));
        SingletonSuperMono<AccountManager>.Instance.DetailUserInfo = null; // no user details loaded by an earlier test
        SingletonSuperMono<AccountManager>.Instance.MemberInfo = null;
        PlayerPrefs.SetInt("VRmodeOpen", 1); // as 眼镜模式 stores it before the main scene loads
        // The VR home's navigation names one page, whose group holds a two-by-two block of two cards.
        World.Serve("display/v3/static/cardboard-navigation", Ok("{'id':'cardboard-navigation','groups':[{'id':'n','components':[{'id':'c','compType':'NAV_BAR','compStyle':'NAV_BAR-15'}]}]}"));
        // The path joins the navigation's group id n and component id c.
        World.Serve("display/v3/static/cardboard-navigation/n/c", Ok("{'data':[{'name':'影院','pics':{},'action':{'params':{'path':'g1'}}}]}"));
        // g1 comes from the navigation item's action path.
        World.Serve("display/v3/static/g1", Ok("{'id':'g1','groups':[{'id':'g','components':[{'id':'d','compType':'DATA_ENTITY','compStyle':'TWO_MULTI_TWO'}]}]}"));
        // The group g's two items give the two cards, named 海 and 山.
        World.Serve("display/v3/static/g1/g", Ok("{'components':[{'id':'d','data':[{'name':'海','h5pics':{}},{'name':'山','h5pics':{}}]}]}"));
        var mode = Object.Instantiate(Resources.Load<MainScenceModeManager>("MainScenceModeManager"));
        WindowManager windows = Singleton<WindowManager>.Instance;
        try
        {
            // Both must hold, since the home window can be current before VR mode is on.
            World.RunUntil(() => windows.GetCurrentPageId() == PageID.HomeWindow && LanmetoManager.SDK.IsVRMode);
            var home = (HomeWindow)windows.GetCurrentWindow();
            // The token's mobile, shown masked and greyed.
            World.RunUntil(() => home.userNameTxt.text == "<color=#C6C6C6>138****5678</color>");
            // Cards arrive after the window, so this waits for both cards and the second name.
            World.RunUntil(() => home.GetComponentsInChildren<CommonMarqueeItem>().Length == 2 && home.GetComponentsInChildren<CommonMarqueeItem>()[1].videoName.text == "山");
            Assert.Equal("海", home.GetComponentsInChildren<CommonMarqueeItem>()[0].videoName.text);

            // The headset page's screen sizes, as the host makes them.
            var menu = StartScene.ScreenSizes(Object.Instantiate(Resources.Load<CardboardScreenSetMenu>("ScreenSetMenu")));
            if (MediaPlayerManager.Instance == null) Object.Instantiate(Resources.Load<MediaPlayerManager>("MediaPlayerManager"));
            menu.Init();
            menu.screenSetItems[0].button.Press();
            // Item 0 sets the screen to 1.8 by 1.8, and item 3 sets it to 0.8 by 0.8.
            Assert.Equal(new Vector3(1.8f, 1.8f, 1f), Helper.CardboardTVSize);
            menu.screenSetItems[3].button.Press();
            Assert.Equal(new Vector3(0.8f, 0.8f, 1f), Helper.CardboardTVSize);

            EngineLoop.Frame(); // the window's Start
            // ExitBtn leaves VR mode at once, with no frames run.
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
