// The start example's part for glasses (cardboard) mode: the scene objects and prefab content it finds.
using UnityEngine;
using UnityEngine.UI;

public static partial class StartScene
{
    /// <summary>Every scene's bridge that turns VR mode on and off.</summary>
    public static GameObject GlassesScene() => new GameObject("MGCardBoardNative", typeof(MGCardBoardNative));

    /// <summary>The start scene's hand controller manager (kept across scenes) with its Hand; the VR home
    /// window's name text sizes itself, its exit button has its three-state look, its controller panel
    /// (hidden) its two buttons; the VR toast (ToastCB) has its fade group, background and text; the home's
    /// page cell holds the group view (its progress bar a scroll bar), whose cell builds the component
    /// (the two-by-two block of four cards).</summary>
    public static void GlassesStart()
    {
        GameObject manager = new GameObject("NoloC1Manager");
        new GameObject("Hand").transform.SetParent(manager.transform, false);
        manager.AddComponent<NoloC1Manager>();
        HomeWindow home = Resources.Load<HomeWindow>("Window/HomeWindow");
        home.userNameTxt.gameObject.AddComponent<ContentSizeFitter>();
        Object.DestroyImmediate(home.ExitFpbts.gameObject, true);
        home.ExitFpbts = home.ExitBtn.gameObject.AddComponent<FirstPageBtnThreeState>();
        ChangeHandle handle = home.changeHandlePanel.AddComponent<ChangeHandle>();
        handle.cancleBtn = Part("cancleBtn", handle.transform, typeof(Image), typeof(Button)).GetComponent<Button>();
        handle.confirmBtn = Part("confirmBtn", handle.transform, typeof(Image), typeof(Button)).GetComponent<Button>();
        home.changeHandlePanel.SetActive(false);
        ToastCB toast = Resources.Load<ToastCB>("Notification/ToastCB");
        toast.gameObject.AddComponent<CanvasGroup>();
        Part("ToastBG", toast.transform, typeof(Image));
        Part("ToastText", toast.transform, typeof(Text));
        HomePageMarqueeCell page = Resources.Load<HomePageMarqueeCell>("HomePageMarqueeCell");
        SetCell(home.marqueeGroup, page);
        page.groupCompView.SideBar.gameObject.AddComponent<Scrollbar>();
        SetCell(page.groupCompView.verticalMarqueeGroup, Resources.Load<GroupCompMarqueeCell>("GroupCompMarqueeCell"));
        Resources.Prefabs[GlobalDefine.CompPath + "TwoMultiTwoH"] = "CommonComp";
        CommonComp block = Resources.Load<CommonComp>(GlobalDefine.CompPath + "TwoMultiTwoH");
        block.itemArray = Slots<CommonMarqueeItem>(block.transform, 4);
    }

    /// <summary>The headset page's screen-size menu with its four sizes.</summary>
    public static CardboardScreenSetMenu ScreenSizes(CardboardScreenSetMenu menu)
    {
        menu.screenSetItems.AddRange(Slots<ScreenSetItem>(menu.transform, 4));
        return menu;
    }

    /// <summary>The splash page's headset page plays for the page itself; its episode menu holds no
    /// player page of the video scene; its pop-up menus and unlock button start hidden.</summary>
    private static void GlassesPage(SplashMovieLogicManager prefab)
    {
        foreach (Component spare in new Component[] { prefab.CardboardPage.SplashManager, prefab.CardboardPage.DramaVarietyMenu.CardBoardUIManager })
            Object.DestroyImmediate(spare.gameObject, true);
        prefab.CardboardPage.SplashManager = prefab;
        SplashCardBoardPage page = prefab.CardboardPage;
        foreach (Component menu in new Component[] { page.VoiceSetMenu, page.RateSetMenu, page.DramaMenu, page.DramaVarietyMenu, page.ScreenSetMenu, page.BrightnessSetMenu, page.UnlockButton })
            menu.gameObject.SetActive(false);
    }
}
