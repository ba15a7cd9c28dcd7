/*
 * Keeps a single scene instance that starts the app outside VR and reacts to native notifications:
 * a native back callback leaves VR mode, and a controller callback opens the exit menu or returns
 * a page. ChangeToVRMode and BackAction are the static entry and exit paths. Entry relies on the
 * instance set in Awake to schedule the top button, and exit notifies listeners through
 * OnExitVRmodeAction.
 */
using IxvoRa.Class;
using UnityEngine;
public class MGCardBoardNative:MonoBehaviour {
    /// <summary>
    /// Invoked at the end of BackAction, after the SDK has left VR mode; null means no listener.
    /// </summary>
    public static System.Action OnExitVRmodeAction;
    public static MGCardBoardNative Instance;
    private void Awake()
    {
        Instance = this;
    }
    void Start () {
        LANMETO.Engine.LanmetoManager.SDK.SwitchMode(false);
        SingletonSuperMono<NotificationCenter>.Instance.AddObsever("Native_LANMETO_Callback_result", OnNativeLANMETOCallBack);
        SingletonSuperMono<NotificationCenter>.Instance.AddObsever("NoloC1Controller_Callback_result", OnNoloC1ControllerCallback);
    }

    // Update is called once per frame
    void Update () {
    }

    void OnNativeLANMETOCallBack(AbstractNotificationMessage message)
    {
        if (message.messageName == "Native_LANMETO_Callback_result")
        {
            BackAction();
        }
    }

    void OnNoloC1ControllerCallback(AbstractNotificationMessage message)
    {
        if (message.messageName == "NoloC1Controller_Callback_result")
        {
            // Controller input is ignored until the C1 controller is set, and on pages other than
            // these two the callback does nothing.
            if (!NoloC1Manager.Instance.IsSetC1Controll)
            {
                return;
            }

            if (Singleton<WindowManager>.Instance.GetCurrentPageId() == PageID.HomeWindow)
            {
                SingletonMono<ExitCardboardWindow>.Instance.ShowExitMenu();
            }
            else if (Singleton<WindowManager>.Instance.GetCurrentPageId() == PageID.NoloControllerGuideWindow)
            {
                Singleton<WindowManager>.Instance.ReturnToPrevious();
            }
        }
    }

    void OnDestroy()
    {
        // The null-conditional calls let teardown proceed when the notification center instance is
        // null.
        SingletonSuperMono<NotificationCenter>.Instance?.RemoveObsever("Native_LANMETO_Callback_result", OnNativeLANMETOCallBack);
        SingletonSuperMono<NotificationCenter>.Instance?.RemoveObsever("NoloC1Controller_Callback_result", OnNoloC1ControllerCallback);
    }

    public static void BackAction () {
        LorroLin.MGPLogger.LogInfo("BackAction start");
        // Orientation is restored from the SDK before the top button is removed and VR mode is
        // switched off.
        UnityEngine.Screen.orientation = LANMETO.Engine.LanmetoManager.SDK.GetScreenOrientation();
        MGVRRouter.RemoveButtonTopView();
        LANMETO.Engine.LanmetoManager.SDK.SwitchMode(false);
        OnExitVRmodeAction?.Invoke();
        LorroLin.MGPLogger.LogInfo("BackAction end");
    }

    public static void ChangeToVRMode (ScreenOrientation orientation) {
        LANMETO.Engine.LanmetoManager.SDK.ObserveCurrentScreenOrientation(orientation);
        // IsVRMode is read before SwitchMode(true) below, so the top button is added only when
        // entering from non-VR mode; Invoke finds the method by its name a tenth of a second
        // later.
        if (!LANMETO.Engine.LanmetoManager.SDK.IsVRMode)
        {
            Instance.Invoke("AddButtonTopView", 0.1f);
        }
        SingletonSuperMono<NotificationCenter>.Instance.PostNotification(new ChangeScreenRotationMessage((int)ScreenRotationType.Portrait_UpsideDown));
        LANMETO.Engine.LanmetoManager.SDK.SwitchMode(true);
    }

    void AddButtonTopView()
    {
        MGVRRouter.AddButtonTopView();
    }
}
