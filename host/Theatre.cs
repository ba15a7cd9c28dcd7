// The start example's part for THEATRE, in both starts: what TheatreWindowEntry finds in the scene that shows it, and
// the theatre scene it loads with the prefab content TheatreWindow reads.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class StartScene
{
    /// <summary>What THEATRE finds in the scene that shows it: the head's cameras, the theatre's player and the scene
    /// manager (GlobalSceneManager), which loads the theatre scene (TheatreScene2th), built here when it loads.</summary>
    public static void TheatreStart()
    {
        foreach (string camera in new[] { "LanmetoCamera", "LeftCamera", "RightCamera" })
            new GameObject(camera, typeof(Camera));
        Object.Instantiate(Resources.Load<JalreLiaPlayer>("JalreLiaPlayer")).name = "JalreLiaPlayer";
        Object.Instantiate(Resources.Load<GlobalSceneManager>("GlobalSceneManager")).name = "GlobalSceneManager";
        SceneManager.sceneLoaded -= TheatreScene; // once, however many scenes make these
        SceneManager.sceneLoaded += TheatreScene;
    }

    /// <summary>The theatre scene: TheatreWindow and the scene's three video players (renderer stand-ins).</summary>
    private static void TheatreScene(Scene scene, LoadSceneMode mode)
    {
        if (scene.name != "TheatreScene2th") return;
        TheatreWindow prefab = Resources.Load<TheatreWindow>("TheatreWindow");
        if (prefab.mediaPlayerMeshList.Count == 0) TheatreWindowPrefab(prefab);
        TheatreWindow theatre = Object.Instantiate(prefab);
        theatre.name = "TheatreWindow";
        new GameObject("BitVideoPlayer", typeof(VRVIU.BitVRPlayer.BitVideo.BitVideoPlayer)).transform.SetParent(theatre.transform, false);
        new GameObject("MediaPlayerCtrl", typeof(MediaPlayerCtrl)).transform.SetParent(theatre.transform, false);
        new GameObject("SvrVideoPlayer", typeof(SvrVideoPlayer)).transform.SetParent(theatre.transform, false);
    }

    /// <summary>TheatreWindow's prefab content: its six screen meshes (flat, sphere, half sphere, 8K, fisheye, TV), the
    /// screens' renderers, its canvas, the live page's channel list, and the light beam over the posters (its logo, point and mark).</summary>
    private static void TheatreWindowPrefab(TheatreWindow prefab)
    {
        for (int i = 0; i < 6; i++) prefab.mediaPlayerMeshList.Add(Part("mesh" + i, prefab.playerMeshContainer.transform));
        foreach (GameObject screen in new[] { prefab.planeLeft, prefab.planeRight, prefab.planeCenter, prefab.sphereLeft, prefab.sphereRight, prefab.sphereCenter,
            prefab.halfLeft, prefab.halftRight, prefab.halfCenter, prefab._8kLeft, prefab._8kRight, prefab.fisheyeLeft, prefab.fishEyeRight, prefab.fishEyeCenter })
            screen.AddComponent<MeshRenderer>();
        prefab.gameObject.AddComponent<Canvas>();
        // A rate button's look (play and download rates); the rate tip in the scene with a texture per rate type (1..8).
        prefab.videoControllerBar.videoResolutionGroup.item.gameObject.AddComponent<Image>();
        prefab.videoControllerBar.videoDownLoadGroup.item.gameObject.AddComponent<Image>();
        prefab.videoDetailPage.videoDownloadRateGroup.item.gameObject.AddComponent<Image>();
        prefab.lormeroTip.AddComponent<MeshRenderer>();
        for (int i = 0; i < 8; i++) prefab.tipList.Add(new Texture2D(4, 4));
        // The detail page's menu (detail, episodes).
        VideoDetailMenuGroup detailMenu = prefab.videoDetailPage.videoDetailMenuGroup;
        detailMenu.groupBtns = Slots<VideoDetailMenuItem>(detailMenu.transform, 2);
        // The live page's tabs (matches, live shows).
        LivingMatchAndShowGroup liveTabs = prefab.livingMatchAndShowPage.livingMatchAndShowGroup;
        liveTabs.groupBtns = Slots<LivingMatchAndShowItem>(liveTabs.transform, 2);
        // The live page's channel list: its rows build channel items.
        LivingChannelVerticalMarqueeCell channels = Resources.Load<LivingChannelVerticalMarqueeCell>("LivingChannelVerticalMarqueeCell");
        channels.itemPrefab = Resources.Load<LivingChannelItem>("LivingChannelItem").gameObject;
        SetCell(prefab.livingChangeChannelPage.marqueeGroup, channels);
        Transform beam = Part("lightbeamRoot", prefab.Posters.transform).transform;
        Part("lightbeamLogo", beam, typeof(MeshRenderer));
        Part("Point", beam);
        Part("guanzhu", beam, typeof(MeshRenderer));
    }
}
