/*
 * Switches the app's UI input between gaze input and a NOLO C1 hand controller, and keeps that
 * choice consistent across scene changes, VR-mode toggles and Bluetooth loss. Awake caches the
 * event system, the gaze and standalone input modules, and the controller components on the "Hand"
 * object. It also places the hand on the saved side. Update polls every frame, but only while
 * IsSetC1Controll is true: on a scene switch or a VR-mode flip it re-applies the canvas and
 * pointer setup. When Bluetooth drops, it clears the flag and restores gaze input.
 * SetNoloC1Controll, ShowHandle and HideHandle swap the two input paths, and SetUICanvasEnable
 * retargets the scene canvases' raycasters and colliders to match.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using IxvoRa.Class;
using LANMETO.Engine;
using NOLO;
using UnityEngine.SceneManagement;
using LanmetoManager = LANMETO.Engine.LanmetoManager;
using UnityEngine.UI;
using Action = System.Action;

/// <summary>
/// Persistent singleton; callers reach it through Instance, which is set only by the first Awake to
/// run.
/// </summary>
public class NoloC1Manager : MonoBehaviour
{
    public static NoloC1Manager Instance { get; private set; }

    private bool isPrivateProtocol;

    public bool IsPrivateProtocol
    {
        get { return isPrivateProtocol; }
        set { isPrivateProtocol = value; }
    }

    private bool isPrivateDeviceConnect;

    public bool IsPrivateDeviceConnect
    {
        get
        {
            return isPrivateDeviceConnect;
        }
        set
        {
            isPrivateDeviceConnect = value;
        }
    }

    /// <summary>
    /// Master switch for controller mode; Update's scene, VR and Bluetooth checks run only while it
    /// is true.
    /// </summary>
    private bool isSetC1Controll;

    public bool IsSetC1Controll
    {
        get
        {
            return isSetC1Controll;
        }
        set
        {
            isSetC1Controll = value;
        }
    }

    EventSystem eventSystem;
    VlaGazeInput vlaGazeInput;
    VlaInput vlaInput;
    VlaStandaloneInputModule vlaStandaloneInputModule;
    StandaloneInputModule standaloneInputModule;
    Scene curScene;

    [HideInInspector]
    public GameObject noloC1Hand;
    NoloVR_SimplePointer noloSimplePointer;
    NoloVR_InputModule noloInputModule;
    HIDController hidController;
    HandController handController;

    /// <summary>
    /// Last observed VR-mode value, compared each frame so ShowHandle or HideHandle runs only on a
    /// change.
    /// </summary>
    bool isVrMode;

    [HideInInspector]
    public bool isDisconnectHandle;

    public bool isLeftMode;
    /// <summary>
    /// Left and right hand rest positions differ only in the sign of x.
    /// </summary>
    Vector3 RightHandPos = new Vector3(0.3f, -0.5f, 1.5f);
    Vector3 leftHandPos = new Vector3(-0.3f, -0.5f, 1.5f);
    /// <summary>
    /// A second instance destroys its own GameObject and returns before the lookups below, so it
    /// must not be relied on after Awake.
    /// </summary>
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            Destroy(this.gameObject);
            return;
        }

        // Assumes an EventSystem and a GameObject named "Hand" exist in the first loaded scene;
        // both are dereferenced straight away.
        eventSystem = FindObjectOfType<EventSystem>();
        vlaStandaloneInputModule = eventSystem.gameObject.GetComponent<VlaStandaloneInputModule>();
        standaloneInputModule = eventSystem.gameObject.GetComponent<StandaloneInputModule>();

        vlaGazeInput = FindObjectOfType<VlaGazeInput>();
        vlaInput = FindObjectOfType<VlaInput>();
        noloC1Hand = GameObject.Find("Hand");

        if (PlayerPrefs.HasKey("isLeftHand"))
        {
            // SetLeftRightHandMode stores "1" or "0", so "1" means left hand; a missing key keeps
            // the inspector value of isLeftMode.
            isLeftMode = PlayerPrefs.GetString("isLeftHand").EndsWith("1");
        }

        if (isLeftMode)
        {
            noloC1Hand.transform.position = leftHandPos;
        }
        else
        {
            noloC1Hand.transform.position = RightHandPos;
        }

        noloC1Hand.transform.rotation = Quaternion.identity;

        // Reuses an existing NoloVR_InputModule so repeated setup never stacks a second one; it
        // stays disabled until controller mode is switched on.
        if (eventSystem.gameObject.GetComponent<NoloVR_InputModule>() == null)
        {
            noloInputModule = eventSystem.gameObject.AddComponent<NoloVR_InputModule>();
        }
        else
        {
            noloInputModule = eventSystem.gameObject.GetComponent<NoloVR_InputModule>();
        }

        noloInputModule.enabled = false;
        noloSimplePointer = noloC1Hand.GetComponent<NoloVR_SimplePointer>();
        hidController = noloC1Hand.GetComponent<HIDController>();
        handController = noloC1Hand.GetComponent<HandController>();
        curScene = SceneManager.GetActiveScene();
        // Seeds the cached VR flag so the first Update does not see a spurious change.
        isVrMode = LanmetoManager.SDK.IsVRMode;
    }

    private void Update()
    {
        var newScene = SceneManager.GetActiveScene();
        if (IsSetC1Controll)
        {
            // curScene is refreshed only while controller mode is on, so after enabling it the
            // comparison is against the scene seen when it was last on.
            if (!curScene.Equals(newScene))
            {
                curScene = newScene;
                // MovieScene gets the controller canvas setup and no gaze cursor; MainScene only
                // hides the gaze cursor.
                if (newScene.name.Equals("MovieScene"))
                {
                    SetUICanvasEnable(true);
                    HideGaze();
                }
                if (newScene.name.Equals("MainScene"))
                {
                    HideGaze();
                }
            }
            if (isVrMode != LanmetoManager.SDK.IsVRMode)
            {
                isVrMode = LanmetoManager.SDK.IsVRMode;
                if (isVrMode)
                {
                    SetUICanvasEnable(true);
                    ShowHandle();
                }
                else
                {
                    HideHandle();
                }
            }
        }


        if (IsSetC1Controll)
        {
            AndroidJavaObject androidJavaObject = JavaObjectContainer.Instance.LormeroLanmetoUnityHelper;
            // Treats controller mode as lost when Bluetooth is off or the reported device count is
            // negative; a count of 0 with Bluetooth on does not trigger it.
            if (!androidJavaObject.CallStatic<bool>("IsBluetoothOpen") || androidJavaObject.CallStatic<int>("GetBTCDeviceNum") < 0)
            {
                // Marks a pending home-window reset unless the app is in VR mode outside
                // MovieScene; in that case the home window is fixed immediately below.
                if ((LanmetoManager.SDK.IsVRMode && newScene.name.Equals("MovieScene")) || !LanmetoManager.SDK.IsVRMode)
                {
                    isDisconnectHandle = true;
                }
                if (LanmetoManager.SDK.IsVRMode)
                {
                    Toast.Instance.ShowToastCB("手柄断开连接，已为您切换至头戴模式", 2);
                    if (GameObject.Find("HomeWindow(Clone)") != null)
                    {
                        HomeWindow homeWindow = GameObject.Find("HomeWindow(Clone)").GetComponent<HomeWindow>();
                        if (homeWindow != null)
                        {
                            homeWindow.handleBtn.gameObject.SetActive(true);
                            homeWindow.handleHighlightBtn.gameObject.SetActive(false);
                            if (homeWindow.changeHeadPanel.activeSelf)
                            {
                                homeWindow.changeHeadPanel.SetActive(false);
                            }
                        }
                    }
                }
                // Clearing the flag first stops these checks on later frames;
                // SetNoloC1Controll(false) then restores gaze input, but only while in VR mode.
                IsSetC1Controll = false;
                SetNoloC1Controll(false);
            }
        }

        // Deferred reset: shows the plain handle button, hides the highlighted one and closes the
        // head-mode panel. It then gives MainScene's canvas back to the standard raycaster.
        if (isDisconnectHandle && LanmetoManager.SDK.IsVRMode && newScene.name.Equals("MainScene"))
        {
            isDisconnectHandle = false;
            if (GameObject.Find("HomeWindow(Clone)") != null)
            {
                HomeWindow homeWindow = GameObject.Find("HomeWindow(Clone)").GetComponent<HomeWindow>();
                if (homeWindow != null)
                {
                    homeWindow.handleBtn.gameObject.SetActive(true);
                    homeWindow.handleHighlightBtn.gameObject.SetActive(false);
                    if (homeWindow.changeHeadPanel.activeSelf)
                    {
                        homeWindow.changeHeadPanel.SetActive(false);
                    }
                }
                SetUICanvasEnable(false);
            }
        }
    }

    public bool IsNoloC1Connect()
    {
        return NoloVR_AndroidPlayform.GetInstance.IsConnected_C1();
    }

    /// <summary>
    /// Does nothing outside VR mode. Gaze-side components get the opposite of isSetC1 and the
    /// controller-side components get isSetC1, while the standalone module is always turned off.
    /// </summary>
    public void SetNoloC1Controll(bool isSetC1)
    {
        if (LanmetoManager.SDK.IsVRMode)
        {
            // The EventSystem object is kept inactive while modules are swapped and reactivated at
            // the end, so no module runs in a half-switched state.
            if (eventSystem != null)
                eventSystem.gameObject.SetActive(false);
            if (vlaStandaloneInputModule != null)
                vlaStandaloneInputModule.enabled = !isSetC1;
            if (vlaGazeInput != null)
                vlaGazeInput.enabled = !isSetC1;
            if (vlaInput != null)
                vlaInput.enabled = !isSetC1;
            if (standaloneInputModule != null)
                standaloneInputModule.enabled = false;

            LANMETOGazeHelper.ShowGazeAndRecenterButton(!isSetC1);

            if (noloInputModule != null)
                noloInputModule.enabled = isSetC1;
            if (handController != null)
                handController.enabled = isSetC1;
            if (hidController != null)
                hidController.enabled = isSetC1;
            if (noloSimplePointer != null)
            {
                noloSimplePointer.enabled = isSetC1;
                noloSimplePointer.PointerActivate(isSetC1);
            }
            // Children of this manager, such as controller visuals, follow controller mode.
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).gameObject.SetActive(isSetC1);
            }
            eventSystem.gameObject.SetActive(true);
            SetUICanvasEnable(isSetC1);
        }
    }

    /// <summary>
    /// Acts only on MSCanvasSpace in MainScene or CanvasSpace in MovieScene. isShow true enables
    /// the NoloVR raycaster, collider and image and disables the standard GraphicRaycaster; false
    /// does the reverse.
    /// </summary>
    private void SetUICanvasEnable(bool isShow)
    {
        Scene newScene = SceneManager.GetActiveScene();
        if (newScene.name.Equals("MainScene") && GameObject.Find("MSCanvasSpace") != null)
        {

            var canvas = GameObject.Find("MSCanvasSpace").GetComponent<Canvas>();
            if (canvas != null)
            {
                if (canvas.GetComponent<GraphicRaycaster>() != null)
                {
                    canvas.GetComponent<GraphicRaycaster>().enabled = !isShow;
                }
                if (canvas.GetComponent<NoloVR_GraphicRaycaster>() != null)
                {
                    canvas.GetComponent<NoloVR_GraphicRaycaster>().enabled = isShow;
                }
                else
                {
                    // Adds the NOLO raycaster on first use so later calls can just toggle it.
                    canvas.gameObject.AddComponent<NoloVR_GraphicRaycaster>();
                    canvas.GetComponent<NoloVR_GraphicRaycaster>().enabled = isShow;
                }
                if (canvas.GetComponent<BoxCollider>() != null)
                {
                    // The collider is resized to 4000 by 2000 before being toggled so the
                    // controller pointer can hit the canvas area.
                    canvas.GetComponent<BoxCollider>().size = new Vector3(4000, 2000, 0);
                    canvas.GetComponent<BoxCollider>().enabled = isShow;
                }

                if (canvas.GetComponent<Image>() != null)
                {
                    canvas.GetComponent<Image>().enabled = isShow;
                }
            }
        }

        if (newScene.name.Equals("MovieScene") && GameObject.Find("CanvasSpace") != null)
        {
            var canvasSpace = GameObject.Find("CanvasSpace").GetComponent<Canvas>();
            if (canvasSpace != null)
            {
                if (isShow)
                {
                    // Sorting order -2 in controller mode, back to 0 otherwise.
                    canvasSpace.sortingOrder = -2;
                }
                else
                {
                    canvasSpace.sortingOrder = 0;
                }
                if (canvasSpace.GetComponent<GraphicRaycaster>() != null)
                {
                    canvasSpace.GetComponent<GraphicRaycaster>().enabled = !isShow;
                }
                if (canvasSpace.GetComponent<NoloVR_GraphicRaycaster>() != null)
                {
                    canvasSpace.GetComponent<NoloVR_GraphicRaycaster>().enabled = isShow;
                }
                else
                {
                    canvasSpace.gameObject.AddComponent<NoloVR_GraphicRaycaster>();
                    canvasSpace.GetComponent<NoloVR_GraphicRaycaster>().enabled = isShow;
                }
                if (canvasSpace.GetComponent<BoxCollider>() != null)
                {
                    canvasSpace.GetComponent<BoxCollider>().enabled = isShow;
                }

                if (canvasSpace.GetComponent<Image>() != null)
                {
                    canvasSpace.GetComponent<Image>().enabled = isShow;
                }
                FindGameobjectSetBoxCollider("ControlMenu", isShow, 1400, 600);
                FindGameobjectSetBoxCollider("DramaSeriesMenu", isShow, 700, 1100);
            }
        }
    }

    /// <summary>
    /// Searches only direct children of VideoPlayPageSpace. Every child with the given name gets a
    /// BoxCollider of x by y, added if missing, enabled by isShow; for example ControlMenu becomes
    /// 1400 by 600.
    /// </summary>
    private void FindGameobjectSetBoxCollider(string name, bool isShow, float x, float y)
    {
        GameObject go = GameObject.Find("VideoPlayPageSpace");
        if (go != null)
        {
            foreach (Transform item in go.transform)
            {
                if (item.name.Equals(name))
                {
                    if (item.GetComponent<BoxCollider>() != null)
                    {
                        item.GetComponent<BoxCollider>().size = new Vector3(x, y, 0);
                        item.GetComponent<BoxCollider>().enabled = isShow;
                    }
                    else
                    {
                        item.gameObject.AddComponent<BoxCollider>();
                        item.GetComponent<BoxCollider>().size = new Vector3(x, y, 0);
                        item.GetComponent<BoxCollider>().enabled = isShow;
                    }
                }
            }
        }
    }

    private void HideGaze()
    {
        LANMETOGazeHelper.ShowGazeAndRecenterButton(false);
    }

    /// <summary>
    /// Unlike SetNoloC1Controll, this re-enables the standalone module rather than the vla one. It
    /// toggles the EventSystem component instead of its GameObject around the swap.
    /// </summary>
    private void HideHandle()
    {
        eventSystem.enabled = false;
        noloInputModule.enabled = false;
        handController.enabled = false;
        hidController.enabled = false;
        noloSimplePointer.enabled = false;
        noloSimplePointer.PointerActivate(false);
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
        vlaGazeInput.enabled = true;
        vlaInput.enabled = true;
        vlaStandaloneInputModule.enabled = false;
        standaloneInputModule.enabled = true;
        eventSystem.enabled = true;
    }

    /// <summary>
    /// Mirror of HideHandle used when VR mode turns on; the EventSystem is left untouched.
    /// </summary>
    private void ShowHandle()
    {
        noloInputModule.enabled = true;
        handController.enabled = true;
        hidController.enabled = true;
        noloSimplePointer.enabled = true;
        noloSimplePointer.PointerActivate(true);
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(true);
        }
        vlaStandaloneInputModule.enabled = false;
        vlaGazeInput.enabled = false;
        vlaInput.enabled = false;
        standaloneInputModule.enabled = false;

        LANMETOGazeHelper.ShowGazeAndRecenterButton(false);
    }

    public void SetLeftRightHandMode(bool isLeftHand)
    {
        // Looks up the hand again if the cached reference was lost, such as after a scene unload.
        if (noloC1Hand == null)
        {
            noloC1Hand = GameObject.Find("Hand");
        }
        this.isLeftMode = isLeftHand;
        PlayerPrefs.SetString("isLeftHand", isLeftMode ? "1" : "0");
        ResetHandPos();
    }

    /// <summary>
    /// 切换左右手后重置手柄位置
    /// </summary>
    public Action onResetHandPos;
    /// <summary>
    /// A null argument falls back to the stored mode, so SetLeftRightHandMode(true) followed by
    /// ResetHandPos() puts the hand at x = -0.3.
    /// </summary>
    public void ResetHandPos(bool? isleft = null)
    {
        if (isleft == null)
            isleft = this.isLeftMode;

        if (isleft == true)
        {
            noloC1Hand.transform.position = leftHandPos;
        }
        else
        {
            noloC1Hand.transform.position = RightHandPos;
        }
    }
}
