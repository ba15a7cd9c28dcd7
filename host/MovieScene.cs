// The start example's part for the movie scene (loaded by VideoPlayWindow): its objects and the prefab
// content the player reads.
using UnityEngine;
using UnityEngine.SceneManagement;

public static partial class StartScene
{
    /// <summary>The movie scene: the barrage manager and the player window's manager. The player manager
    /// outlives the scene (the window's teardown still uses it), so when the start scene's is gone a new one
    /// stays in the scene that loads this one.</summary>
    private static void MovieScene(Scene scene)
    {
        if (MediaPlayerManager.Instance == null) Object.Instantiate(Resources.Load<MediaPlayerManager>("MediaPlayerManager")).name = "MediaPlayerManager";
        VideoWindowManager prefab = Resources.Load<VideoWindowManager>("VideoWindowManager");
        if (prefab.GetComponentInChildren<ResolutionMenu>(true).ResolutionItems.Count == 0) VideoWindowPrefab(prefab);
        foreach (Component made in new Component[] { Object.Instantiate(Resources.Load<BarrageManager>("BarrageManager")), Object.Instantiate(prefab) })
        {
            made.name = made.GetType().Name;
            SceneManager.MoveGameObjectToScene(made.gameObject, scene);
        }
    }

    /// <summary>The player window's prefab content: the cardboard UI under its canvas (hidden); every play
    /// page hidden, with the scene's camera controller (the variety menu with its own page; the live pages with the live
    /// control menu), the landscape page's end menu, the resolution
    /// item template, the picture, loop and speed items (one a value, in the enums' order), the episode rows
    /// (five cards) and actor cells.</summary>
    private static void VideoWindowPrefab(VideoWindowManager prefab)
    {
        prefab.CardBoardUIManager.transform.SetParent(prefab.CanvasSpace.transform, false);
        prefab.CanvasSpace.gameObject.SetActive(false);
        foreach (DramaSeriesVarietyShowMenu menu in prefab.GetComponentsInChildren<DramaSeriesVarietyShowMenu>(true))
        {
            Object.DestroyImmediate(menu.videoPlayPage.gameObject, true);
            menu.videoPlayPage = menu.GetComponentInParent<VideoPlayPageHorizontal>();
        }
        foreach (AbstractVideoPlayPage page in prefab.LivePlayUIManager.GetComponentsInChildren<AbstractVideoPlayPage>(true))
        {
            Object.DestroyImmediate(page.controlMenu.gameObject, true);
            page.controlMenu = Slots<LiveControlMenu>(page.transform, 1)[0];
        }
        foreach (AbstractVideoPlayPage page in prefab.GetComponentsInChildren<AbstractVideoPlayPage>(true))
        {
            Object.DestroyImmediate(page.cameraController.gameObject, true);
            page.cameraController = prefab.CameraController;
            page.gameObject.SetActive(false);
        }
        VideoPlayPageHorizontal horizontal = prefab.NormalPlayUIManager.pageHorizontal;
        Object.DestroyImmediate(horizontal.WatchEndMenu.gameObject, true);
        horizontal.WatchEndMenu = Slots<WatchEndMenuHorizontal>(horizontal.transform, 1)[0];
        foreach (ResolutionMenu menu in prefab.GetComponentsInChildren<ResolutionMenu>(true))
            menu.ResolutionItems.AddRange(Slots<RateSetItem>(menu.transform, 1));
        foreach (BaseVideoSetMenu menu in prefab.GetComponentsInChildren<BaseVideoSetMenu>(true))
        {
            menu.PictureSetItems.AddRange(Slots<PictureSetItem>(menu.transform, 4));
            menu.PlayTypeItems.AddRange(Slots<VideoPlayTypeSelectItem>(menu.transform, 3));
            menu.PlaySpeedItems.AddRange(Slots<VideoPlaySpeedItem>(menu.transform, 4));
        }
        DramaCardRow row = Resources.Load<DramaCardRow>("DramaCardRow");
        row.DramaCards.AddRange(Slots<DramaCard>(row.transform, 5));
        foreach (DramaSeriesMenu menu in prefab.GetComponentsInChildren<DramaSeriesMenu>(true))
        {
            Object.DestroyImmediate(menu.cellViewPrefab.gameObject, true);
            menu.cellViewPrefab = row;
        }
        foreach (VideoInfoMenu menu in prefab.GetComponentsInChildren<VideoInfoMenu>(true))
        {
            Object.DestroyImmediate(menu.cellViewPrefab.gameObject, true);
            menu.cellViewPrefab = Resources.Load<ActorCard>("ActorCard");
        }
    }
}
