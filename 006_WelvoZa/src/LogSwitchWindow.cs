/*
 * Debug window with three toggles that switch Unity, analytics and native logging on or off, and a
 * back button that returns to the previous window. Handlers are attached once in Awake and never
 * removed, and the WindowBase hooks do nothing.
 */
using IxvoRa.Class;
using LorroLin;
using MGPLogLevel = LorroLin.IXTALORLogLevel;
using UnityEngine;
using UnityEngine.UI;

public class LogSwitchWindow : WindowBase
{

    public Toggle unityLogToggle;
    public Toggle AnalizeLogToggle;
    public Toggle nativeLogToggle;
    public Button backBtn;
    void Awake()
    {
        unityLogToggle.onValueChanged.AddListener(EnableUnityLog);
        AnalizeLogToggle.onValueChanged.AddListener(EnableAnalizeLog);
        nativeLogToggle.onValueChanged.AddListener(EnableNativeLog);
        backBtn.onClick.AddListener(OnClickBackButton);
    }

    public override void OnWindowDestory()
    {
    }

    public override void OnWindowResume()
    {
    }

    protected override void OnWindowHide()
    {
    }

    protected override void OnWindowShow()
    {
    }

    /// <summary>
    /// The native and analytics switches pass the toggle value straight to MGVRRouter.
    /// </summary>
    void EnableNativeLog(bool enable)
    {
        MGVRRouter.SetLogEnable(enable);
    }

    void EnableAnalizeLog(bool enable)
    {
        MGVRRouter.SetAnalyticLogEnable(enable);
    }

    /// <summary>
    /// Turns Unity logging, the log file and the log level on or off together; Debug when on, Silent
    /// when off.
    /// </summary>
    void EnableUnityLog(bool enable)
    {
        Debug.unityLogger.logEnabled = enable;
        MGPLogger.SetLogFileOn(enable);
        MGPLogger.SetLogLevel(enable ? MGPLogLevel.Debug : MGPLogLevel.Silent);
    }
    void OnClickBackButton()
    {
        Singleton<WindowManager>.Instance.ReturnToPrevious();
    }



}
