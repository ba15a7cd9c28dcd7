// The start example: plays Unity's part for the start scene. It builds the scene's objects that the
// code looks up (the canvases, the event system, the timer manager, the splash), adds ApplicationInit,
// runs the engine stand-in's player loop and reads typed commands, one a line:
//   frames N | show | click PATH | text PATH VALUE | quit
using System;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class StartScene
{
    /// <summary>Builds the start scene and adds ApplicationInit, as the scene file does in Unity.</summary>
    public static ApplicationInit Build()
    {
        foreach (string canvas in new[] { "UICanvas", "HeadCanvas", "DialogCanvas" })
        {
            new GameObject(canvas, typeof(RectTransform), typeof(Canvas), typeof(CanvasScaler), typeof(GraphicRaycaster));
        }
        new GameObject("EventSystem", typeof(EventSystem), typeof(StandaloneInputModule));
        new GameObject("TimerManager", typeof(TimerManager));
        new GameObject("MessageCenter", typeof(MessageCenter));

        // The splash (the LogoControl prefab): its backdrop image, its animation frames, its two
        // protocol scroll views, and the consent panels that start hidden.
        SplashAnimation prefab = Resources.Load<SplashAnimation>("LogoControl");
        prefab.gameObject.AddComponent<Image>();
        prefab.texList = new Sprite[3];
        for (int i = 0; i < prefab.texList.Length; i++)
        {
            prefab.texList[i] = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.zero);
            prefab.texList[i].name = "logo_" + i;
        }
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

        ApplicationInit init = new GameObject("ApplicationInit").AddComponent<ApplicationInit>();
        init.sa = splash;
        return init;
    }

    /// <summary>The active object tree, one object a line, with each Text's text.</summary>
    public static string Show()
    {
        var sb = new StringBuilder();
        foreach (GameObject root in UnityEngine.SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects())
        {
            Print(root.transform, 0, sb);
        }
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
                GameObject target = parts.Length > 1 ? GameObject.Find(parts[1]) : null;
                if (target == null) output("no active object at " + (parts.Length > 1 ? parts[1] : ""));
                else if (target.GetComponent<Button>() != null) target.GetComponent<Button>().Press();
                else if (target.GetComponent<Toggle>() != null) target.GetComponent<Toggle>().isOn = !target.GetComponent<Toggle>().isOn;
                else output("no Button or Toggle at " + parts[1]);
                EngineLoop.Frame();
                break;
            case "text":
                InputField field = parts.Length > 1 ? GameObject.Find(parts[1])?.GetComponent<InputField>() : null;
                if (field == null) output("no InputField at " + (parts.Length > 1 ? parts[1] : ""));
                else field.text = parts.Length > 2 ? parts[2] : "";
                EngineLoop.Frame();
                break;
            case "quit":
                Application.Quit();
                return false;
            default:
                output("commands: frames N | show | click PATH | text PATH VALUE | quit");
                break;
        }
        return true;
    }
}

public static class Program
{
    public static void Main()
    {
        StartScene.Build();
        EngineLoop.Frame();
        string line;
        while ((line = Console.ReadLine()) != null && StartScene.Command(line, Console.WriteLine))
        {
        }
    }
}
