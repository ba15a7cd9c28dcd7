// The start example's part for glasses (cardboard) mode: the scene objects and prefab content it finds.
using UnityEngine;
using UnityEngine.UI;

public static partial class StartScene
{
    /// <summary>Every scene's bridge that turns VR mode on and off.</summary>
    public static GameObject GlassesScene() => new GameObject("MGCardBoardNative", typeof(MGCardBoardNative));

    /// <summary>The start scene's hand controller manager (kept across scenes) with its Hand; the VR home
    /// window's name text sizes itself.</summary>
    public static void GlassesStart()
    {
        GameObject manager = new GameObject("NoloC1Manager");
        new GameObject("Hand").transform.SetParent(manager.transform, false);
        manager.AddComponent<NoloC1Manager>();
        Resources.Load<HomeWindow>("Window/HomeWindow").userNameTxt.gameObject.AddComponent<ContentSizeFitter>();
    }

    /// <summary>The splash page's headset page plays for the page itself; its episode menu holds no
    /// player page of the video scene.</summary>
    private static void GlassesPage(SplashMovieLogicManager prefab)
    {
        foreach (Component spare in new Component[] { prefab.CardboardPage.SplashManager, prefab.CardboardPage.DramaVarietyMenu.CardBoardUIManager })
            Object.DestroyImmediate(spare.gameObject, true);
        prefab.CardboardPage.SplashManager = prefab;
    }
}
