// The start example: plays Unity's part for the start scene. It builds the scene's objects that the
// code looks up (the canvases, the event system, the timer manager, the splash and the splash page),
// the prefab content the blank placeholders lack, and the main scene's objects when the code loads it;
// adds ApplicationInit, runs the engine stand-in's player loop and reads typed commands, one a line:
//   frames N | show | click PATH | key NAME | text PATH VALUE | quit
using System;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static partial class StartScene
{
    /// <summary>Builds the start scene and adds ApplicationInit, as the scene file does in Unity.</summary>
    public static ApplicationInit Build()
    {
        SceneObjects();
        GlassesStart();
        ChanelWindowPrefab();
        SpecialSubjectPrefab();
        ToastPrefab();
        SearchWindowPrefab();
        SearchHistoryChips();
        UserCenterPrefab();
        MemberShipWindowPrefab();
        PurchaseHistoryWindowPrefab();
        HistoryPrefabs();
        LivePrefabs();
        MoreFilterPrefab();
        UnityEngine.SceneManagement.SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.name == "MainScene") MainScene();
            if (scene.name == "MovieScene") MovieScene(scene);
        };

        // The splash (the LogoControl prefab): its backdrop image, its animation frames (24: about
        // 1.8 s at its 13 fps), its two protocol scroll views, and the consent panels that start hidden.
        SplashAnimation prefab = Resources.Load<SplashAnimation>("LogoControl");
        prefab.gameObject.AddComponent<Image>();
        prefab.texList = Sprites("logo_", 24);
        foreach (GameObject view in new[] { prefab.LormeroUserProtocolScrollView, prefab.LormeroPrivacyProtocolScrollView })
        {
            Scrollbar bar = new GameObject("Scrollbar", typeof(RectTransform), typeof(Image), typeof(Scrollbar)).GetComponent<Scrollbar>();
            bar.transform.SetParent(view.transform, false);
            bar.targetGraphic = new GameObject("Handle", typeof(RectTransform), typeof(Image)).GetComponent<Image>();
            bar.targetGraphic.transform.SetParent(bar.transform, false);
            view.AddComponent<ScrollRect>().verticalScrollbar = bar;
        }
        prefab.ProtocolPanel.SetActive(false);
        prefab.AndroidRoot.SetActive(false);
        SplashAnimation splash = UnityEngine.Object.Instantiate(prefab, ApplicationInit.UIroot);
        splash.name = "LogoControl";

        // The message center sits on ApplicationInit's object, which the start keeps across scene loads.
        ApplicationInit init = new GameObject("ApplicationInit", typeof(MessageCenter)).AddComponent<ApplicationInit>();
        init.sa = splash;

        SplashPage(splash);
        return init;
    }

    /// <summary>The splash page under the logo (the scene's SplashMovieLogicManager, its guide UserGuideManager on
    /// the same object): page, guide and mascot menu share one mascot, whose talk bubble is an image; the
    /// menu (five button slots), the guide's buttons and the headset page (under its canvas, four screen
    /// sizes) start hidden; the picture pager is a scroll view of button pictures; the cells are video
    /// items; the page's splash is the logo above it. The player manager stands in the scene too.</summary>
    private static void SplashPage(SplashAnimation splash)
    {
        UnityEngine.Object.Instantiate(Resources.Load<MediaPlayerManager>("MediaPlayerManager")).name = "MediaPlayerManager";
        SplashMovieLogicManager prefab = Resources.Load<SplashMovieLogicManager>("SplashMovieLogicManager");
        UserGuideManager guide = Resources.Load<UserGuideManager>("SplashMovieLogicManager");
        RaldavioButtonPanel menu = prefab.RaldavioMenuPanel;
        foreach (Component spare in new Component[] { guide.raldavioManager, menu.raldavioManager, prefab.cellViewPrefab, prefab.cellview })
            UnityEngine.Object.DestroyImmediate(spare.gameObject, true);
        guide.raldavioManager = menu.raldavioManager = prefab.raldavioManager;
        prefab.raldavioManager.talkDialogAnimation.gameObject.AddComponent<Image>();
        for (int i = 0; i < 5; i++) menu.ButtonPrefabList.Add(UnityEngine.Object.Instantiate(Resources.Load<RaldavioButtonItem>("RaldavioButtonItem"), menu.RaldavioBtnPanel.transform));
        prefab.CardboardPage.transform.SetParent(prefab.CardboardCanvas.transform, false);
        GlassesPage(prefab);
        ScreenSizes(prefab.CardboardPage.ScreenSetMenu);
        foreach (GameObject hidden in new[] { menu.RaldavioBtnPanel, guide.GuaideButtonObj, guide.GuideUIObj, prefab.CardboardCanvas.gameObject, prefab.splashAni.gameObject })
            hidden.SetActive(false);
        prefab.scrollRectHelper.gameObject.AddComponent<ScrollRect>();
        prefab.scrollRectHelper.rawImagePrefab.gameObject.AddComponent<Button>();
        prefab.cellViewPrefab = Resources.Load<SplashVideoItem>("SplashVideoItem");
        SplashMovieLogicManager page = UnityEngine.Object.Instantiate(prefab, ApplicationInit.UIroot);
        page.name = "SplashPage";
        page.splashAni = splash;
        page.transform.SetAsFirstSibling();
    }

    /// <summary>What every scene holds: the canvases the code finds by name, the event system, the timer
    /// manager and the VR mode bridge.</summary>
    private static void SceneObjects()
    {
        foreach (string canvas in new[] { "UICanvas", "HeadCanvas", "DialogCanvas" })
        {
            new GameObject(canvas, typeof(RectTransform), typeof(Canvas), typeof(CanvasScaler), typeof(GraphicRaycaster));
        }
        new GameObject("EventSystem", typeof(EventSystem), typeof(StandaloneInputModule));
        new GameObject("TimerManager", typeof(TimerManager));
        GlassesScene();
    }

    /// <summary>The toast prefab's parts that Toast.SetText finds: its fade group, background and text.</summary>
    public static void ToastPrefab()
    {
        Toast toast = Resources.Load<Toast>("Notification/Toast");
        toast.gameObject.AddComponent<CanvasGroup>();
        Part("ToastBG", toast.transform, typeof(Image));
        Part("ToastText", toast.transform, typeof(Text));
    }

    /// <summary>A named part under PARENT holding these components.</summary>
    private static GameObject Part(string name, Transform parent, params Type[] components)
    {
        var part = new GameObject(name, typeof(RectTransform));
        foreach (Type c in components) part.AddComponent(c);
        part.transform.SetParent(parent, false);
        return part;
    }

    /// <summary>COUNT blank sprites named NAME0, NAME1, ...</summary>
    private static Sprite[] Sprites(string name, int count)
    {
        var sprites = new Sprite[count];
        for (int i = 0; i < count; i++) (sprites[i] = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.zero)).name = name + i;
        return sprites;
    }

    /// <summary>The main scene, loaded from the splash page's menu: its own objects, the mode manager,
    /// whose Start shows the first window, and what THEATRE finds.</summary>
    private static void MainScene()
    {
        SceneObjects();
        UnityEngine.Object.Instantiate(Resources.Load<MainScenceModeManager>("MainScenceModeManager")).name = "MainScenceModeManager";
        TheatreStart();
    }

    /// <summary>The channel window prefab's content that the blank placeholder lacks: one mascot (its talk
    /// bubble an image, its clips' events on its animator) with its bottom menu (five button slots, hidden);
    /// the pager on the scroll area; the page and card prefabs (picture and play icon are buttons); the
    /// channel list, the pop-up, the share menu and its mask start hidden.</summary>
    private static void ChanelWindowPrefab()
    {
        ChanelWindow window = Resources.Load<ChanelWindow>("Window/ChanelWindow");
        RaldavioButtonPanel menu = window.raldavioBtnPanel;
        UnityEngine.Object.DestroyImmediate(menu.raldavioManager.gameObject, true);
        menu.raldavioManager = window.raldaVioManager;
        menu.CurrentNaviType = RaldavioNavigationType.ChanelNavi;
        for (int i = 0; i < 5; i++) menu.ButtonPrefabList.Add(UnityEngine.Object.Instantiate(Resources.Load<RaldavioButtonItem>("RaldavioButtonItem"), menu.RaldavioBtnPanel.transform));
        window.raldaVioManager.talkDialogAnimation.gameObject.AddComponent<Image>();
        window.raldaVioManager.animator.gameObject.AddComponent<MascotClips>().events = window.raldaVioManager.RaldavioEvent;
        window.scrollerRt.gameObject.AddComponent<ChanelwindowCellManager>().chanelwindow = window;
        UnityEngine.Object.DestroyImmediate(window.cellViewPrefab, true);
        window.cellViewPrefab = Resources.Load<ChanelWindow_DetailsPage>("ChanelWindow_DetailsPage").gameObject;
        ChanelWindow_DetailsItem card = Resources.Load<ChanelWindow_DetailsItem>("ChanelWindow_DetailsItem");
        window.cellViewPrefab.GetComponent<ChanelWindow_DetailsPage>().DetailsItem = card.gameObject;
        card.ItemRawImage.gameObject.AddComponent<Button>();
        card.PlayButton.AddComponent<Button>();
        window.popChanelWindow.AddComponent<Image>();
        ChanelWindowParts(window, menu);
        foreach (GameObject hidden in new[] { menu.RaldavioBtnPanel, window.jumpChanelWindow.gameObject, window.popChanelWindow, window.ShareMenu.gameObject, window.Share_Mask.gameObject })
            hidden.SetActive(false);
    }

    /// <summary>The active object tree, one object a line, with each Text's text.</summary>
    public static string Show()
    {
        var sb = new StringBuilder();
        for (int s = 0; s < UnityEngine.SceneManagement.SceneManager.sceneCount; s++)
            foreach (GameObject root in UnityEngine.SceneManagement.SceneManager.GetSceneAt(s).GetRootGameObjects())
                Print(root.transform, 0, sb);
        return sb.ToString();
    }

    private static void Print(Transform t, int depth, StringBuilder sb)
    {
        if (!t.gameObject.activeInHierarchy) return;
        Text text = t.GetComponent<Text>();
        sb.Append(' ', depth * 2).Append(t.name);
        if (text != null && !string.IsNullOrEmpty(text.text)) sb.Append(": \"").Append(text.text).Append('"');
        sb.AppendLine();
        for (int i = 0; i < t.childCount; i++) Print(t.GetChild(i), depth + 1, sb);
    }

    /// <summary>The active object at a path "a/b/c" from a root; a segment "NAME#N" names the Nth (from 1)
    /// of the siblings of that name, a plain segment the first.</summary>
    public static GameObject Locate(string path)
    {
        string[] parts = path.Trim('/').Split('/');
        Transform t = GameObject.Find("/" + parts[0])?.transform;
        for (int i = 1; i < parts.Length && t != null; i++)
        {
            int mark = parts[i].LastIndexOf('#');
            string name = mark < 0 ? parts[i] : parts[i].Substring(0, mark);
            int nth = mark < 0 ? 1 : int.Parse(parts[i].Substring(mark + 1));
            Transform found = null;
            for (int c = 0; c < t.childCount && nth > 0; c++)
                if (t.GetChild(c).name == name && --nth == 0) found = t.GetChild(c);
            t = found;
        }
        return t != null && t.gameObject.activeInHierarchy ? t.gameObject : null;
    }

    /// <summary>Runs one typed command; tells whether the program goes on.</summary>
    public static bool Command(string line, Action<string> output)
    {
        try
        {
            return Run(line, output);
        }
        catch (Exception e)
        {
            // As in the engine, an exception from a script is logged and the program goes on.
            Debug.LogException(e);
            return true;
        }
    }

    private static bool Run(string line, Action<string> output)
    {
        string[] parts = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0) return true;
        switch (parts[0])
        {
            case "frames":
                EngineLoop.Frames(parts.Length > 1 ? int.Parse(parts[1]) : 1);
                break;
            case "show":
                output(Show());
                break;
            case "click":
                // The path is the rest of the line: the code names some objects with spaces ("Cell 0").
                if (parts.Length > 2) parts[1] += " " + parts[2];
                GameObject target = parts.Length > 1 ? Locate(parts[1]) : null;
                if (target == null) output("no active object at " + (parts.Length > 1 ? parts[1] : ""));
                else if (!PointerClick(target))
                {
                    // Nothing there takes the pointer: the tap reaches the screen (a tap on the empty screen).
                    Input.SetMouseButton(0, true);
                    EngineLoop.Frame();
                    Input.SetMouseButton(0, false);
                }
                EngineLoop.Frame();
                break;
            case "key":
                // The key is down for one frame, then up.
                if (parts.Length < 2 || !Enum.TryParse(parts[1], out KeyCode key)) { output("no KeyCode " + (parts.Length > 1 ? parts[1] : "")); break; }
                Input.SetKey(key, true);
                EngineLoop.Frame();
                Input.SetKey(key, false);
                EngineLoop.Frame();
                break;
            case "text":
                InputField field = parts.Length > 1 ? Locate(parts[1])?.GetComponent<InputField>() : null;
                if (field == null) output("no InputField at " + (parts.Length > 1 ? parts[1] : ""));
                else field.text = parts.Length > 2 ? parts[2] : "";
                EngineLoop.Frame();
                break;
            case "quit":
                Application.Quit();
                return false;
            default:
                output("commands: frames N | show | click PATH | key NAME | text PATH VALUE | quit");
                break;
        }
        return true;
    }
}

public static class Program
{
    public static void Main(string[] args)
    {
        if (args.Length > 0 && args[0] == "launcher") StartScene.BuildLauncher(); else StartScene.Build();
        EngineLoop.Frame();
        string line;
        while ((line = Console.ReadLine()) != null && StartScene.Command(line, Console.WriteLine))
        {
        }
        // As the player does, quitting ends the process, whatever threads the scripts left running.
        Environment.Exit(0);
    }
}
