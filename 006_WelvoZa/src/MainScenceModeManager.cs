/*
 * Chooses between the main scene's 2D phone presentation and its 3D VR presentation, and picks
 * which page to show. Start reads the VRmodeOpen preference to open either the VR home page or the
 * 2D channel page. It then subscribes to a hide/show notification, the native VR-exit event and
 * scene changes, which OnDestroy removes again. SwitchMode swaps cameras, canvases, skybox and
 * background together. The ShowPage coroutine is the shared path back to 2D: it switches mode,
 * opens the channel page and locks portrait orientation.
 */
using System.Collections;
using System.Collections.Generic;
using IxvoRa.Class;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using LANMETO.Engine;
using LitJson;

public class MainScenceModeManager : SingletonSuperMono<MainScenceModeManager>
{
    [Header("2D摄像机")] public List<Camera> normalCameras = new List<Camera>();
    [Header("2D画布")] public List<Canvas> normalCanvases = new List<Canvas>();
    [Header("2D对话框底图")] public GameObject MaskImage;
    [Header("3D画布")] public List<Canvas> spaceCanvases = new List<Canvas>();
    [Header("2D天空盒")] public Material normalSky;
    [Header("3D天空盒")]   public Material spaceSky;
    public Transform cameraController;
    public GameObject bgMesh;

    /// <summary>
    /// Public flag; in this class it is only read, and cleared, by OnNativeLANMETOCallBack, where a
    /// set flag makes a VR exit also clear the window stack back to the channel page.
    /// </summary>
    public bool HomeEnter = false;
    public bool MovieEnter = false;

    void Start()
    {
        // A stored value of 1 starts in VR mode; any other value, including an absent key, which
        // reads as 0, starts in 2D.
        if (PlayerPrefs.GetInt("VRmodeOpen") == 1)
        {
            ChanelWindowBusinessManager.Instance.gotPopWindowData = true;
            this.SwitchMode(true);
            MGCardBoardNative.ChangeToVRMode(ScreenOrientation.Portrait);
            // -1 is Unity's NeverSleep value, keeping the screen on while in VR.
            Screen.sleepTimeout = -1;
            Singleton<WindowManager>.Instance.ShowPage(PageID.HomeWindow, null, null);
        }
        else
        {
            Screen.sleepTimeout = SleepTimeout.SystemSetting;
            Singleton<WindowManager>.Instance.ShowPage(PageID.ChanelWindow, null, null);
            // The deep link is routed once and the flag cleared so it does not fire again.
            if (ChanelWindowBusinessManager.Instance.isDeepLinkEnter)
            {
                MGVRDeepLinkHandler.DeepLinkRouterMovieScene();
                ChanelWindowBusinessManager.Instance.isDeepLinkEnter = false;
            }
        }

        NotificationCenter.Instance.AddObsever("hide_mainScene_object", HideGamobjectCallBack);
        MGCardBoardNative.OnExitVRmodeAction += OnNativeLANMETOCallBack;
        // These three subscriptions must stay matched by the removals in OnDestroy.
        SceneManager.activeSceneChanged += OnSceneChange;
    }

    private void OnSceneChange(Scene arg0, Scene arg1)
    {
        // Only reacts when the newly active scene is MainScene.
        if (arg1.name.Equals("MainScene"))
        {
            if(LanmetoManager.SDK.IsVRMode)
            {
                this.SwitchMode(true);
                // Home is shown when the stack is empty, the channel page is on top, or home is
                // missing from the stack; the early return skips the 2D handling below.
                if (Singleton<WindowManager>.Instance.windowStack.Count == 0 || Singleton<WindowManager>.Instance.windowStack.Peek() == PageID.ChanelWindow||!Singleton<WindowManager>.Instance.windowStack.Contains(PageID.HomeWindow))
                {
                    Singleton<WindowManager>.Instance.ShowPage(PageID.HomeWindow, null, null);
                }
                Screen.sleepTimeout = -1;
                return;
            }
            // In 2D, the scene returns to the channel page on a deep link, on an empty stack, or
            // when the top page's name contains "Card" or it is home, all-video or more-filter.
            if (ChanelWindowBusinessManager.Instance.isDeepLinkEnter || Singleton<WindowManager>.Instance.windowStack.Count==0 || Singleton<WindowManager>.Instance.windowStack.Count!=0&&(Singleton<WindowManager>.Instance.windowStack.Peek().ToString().Contains("Card")||Singleton<WindowManager>.Instance.windowStack.Peek()==PageID.HomeWindow||Singleton<WindowManager>.Instance.windowStack.Peek()==PageID.ALL_VIDEO||Singleton<WindowManager>.Instance.windowStack.Peek()==PageID.MoreFilterWindow))
            {
                // A non-empty stack is cleared to the channel page. An empty stack is cleared only
                // on a deep link, whose flag is reset first.
                if (Singleton<WindowManager>.Instance.windowStack.Count!=0)
                {
                    Singleton<WindowManager>.Instance.ClearWindowToChanel();
                }else if (ChanelWindowBusinessManager.Instance.isDeepLinkEnter)
                {
                    ChanelWindowBusinessManager.Instance.isDeepLinkEnter = false;
                    Singleton<WindowManager>.Instance.ClearWindowToChanel();
                }
                StartCoroutine(ShowPage());
            }
            Screen.sleepTimeout = SleepTimeout.SystemSetting;
        }
    }

    IEnumerator ShowPage() {
        // Waits for the end of this frame and then one more frame before switching back to 2D.
        yield return new WaitForEndOfFrame();
        yield return null;
        this.SwitchMode(false);
        Singleton<WindowManager>.Instance.ShowPage(PageID.ChanelWindow, null, null);
        Screen.orientation = ScreenOrientation.Portrait;
    }

    void HideGamobjectCallBack(AbstractNotificationMessage message)
    {
        if (message.messageName == "hide_mainScene_object")
        {
            HideSceneObjMessage msg = message as HideSceneObjMessage;
            if (SingletonSuperMono<ISceneManager>.Instance.lastPlatform == LastPlatform.ios)
            {
                // Showing sets the skybox for the current mode and activates only that mode's
                // canvases; hiding deactivates both canvas sets.
                if (msg.ishow)
                {
                    RenderSettings.skybox = LANMETO.Engine.LanmetoManager.SDK.IsVRMode ? spaceSky : normalSky;
                    if (LanmetoManager.SDK.IsVRMode)
                    {
                        for (int i = 0; i < spaceCanvases.Count; i++)
                        {
                            spaceCanvases[i].gameObject.SetActive(true);
                        }
                        
                    }
                    else
                    {
                        for (int i = 0; i < normalCanvases.Count; i++)
                        {
                            normalCanvases[i].gameObject.SetActive(true);
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < spaceCanvases.Count; i++)
                    {
                        spaceCanvases[i].gameObject.SetActive(false);
                    }
                    for (int i = 0; i < normalCanvases.Count; i++)
                    {
                        normalCanvases[i].gameObject.SetActive(false);
                    }
                }
            }
            else
            {
                if (msg.ishow)
                {
                    RenderSettings.skybox = LANMETO.Engine.LanmetoManager.SDK.IsVRMode ? spaceSky : normalSky;
                    if (LanmetoManager.SDK.IsVRMode)
                    {
                        for (int i = 0; i < spaceCanvases.Count; i++)
                        {
                            spaceCanvases[i].gameObject.SetActive(true);
                        }
                        
                    }
                    else
                    {
                        for (int i = 0; i < normalCanvases.Count; i++)
                        {
                            normalCanvases[i].gameObject.SetActive(true);
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < spaceCanvases.Count; i++)
                    {
                        spaceCanvases[i].gameObject.SetActive(false);
                    }
                    for (int i = 0; i < normalCanvases.Count; i++)
                    {
                        normalCanvases[i].gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    void OnNativeLANMETOCallBack()
    {
        // With no open windows, a VR exit goes straight back to the 2D channel page; otherwise it
        // does so only when HomeEnter is set, and does nothing else.
        if (Singleton<WindowManager>.Instance.windowStack.Count == 0)
        {
            StartCoroutine(ShowPage());
            return;
        }
        
        if (HomeEnter)
        {
            HomeEnter = false;
            Singleton<WindowManager>.Instance.ClearWindowToChanel();
            StartCoroutine(ShowPage());
            return;
        }
    }

    private void OnDestroy()
    {
        // Only the notification unsubscription sits inside this check, so it is skipped when the
        // notification centre no longer exists.
        if (NotificationCenter.Instance)
        {
            NotificationCenter.Instance.RemoveObsever("hide_mainScene_object", HideGamobjectCallBack);
        }
        MGCardBoardNative.OnExitVRmodeAction -= OnNativeLANMETOCallBack;
        SceneManager.activeSceneChanged -= OnSceneChange;
    }

    #region 2D和3D切换

    /// <summary>
    /// isvr true hides the background, disables the 2D cameras and canvases and enables the 3D
    /// canvases; false does the reverse.
    /// </summary>
    public void SwitchMode(bool isvr)
    {
        SetBg(!isvr);

        for (int i = 0; i < normalCameras.Count; i++)
        {
            normalCameras[i].enabled = !isvr;
        }

        for (int i = 0; i < normalCanvases.Count; i++)
        {
            normalCanvases[i].gameObject.SetActive(!isvr);
        }

        for (int i = 0; i < spaceCanvases.Count; i++)
        {
            spaceCanvases[i].gameObject.SetActive(isvr);
        }

        // RenderSettings applies to the active scene, so the skybox is changed only while
        // MainScene is active.
        if (SceneManager.GetActiveScene().name.Equals("MainScene"))
        {
            RenderSettings.skybox = isvr ? spaceSky : normalSky;
        }
    }

    #endregion

    public void SetBg(bool show)
    {
        cameraController?.gameObject.SetActive(show);
        bgMesh?.SetActive(show);
    }

}
