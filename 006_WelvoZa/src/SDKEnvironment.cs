/*
 * Holds the platform handlers for input, head, settings and controller behaviour and hands them to
 * the rest of the app. Init fills all four by calling SwitchVlaEnvironment and then starts event
 * tracking with that settings handler's tracking id, so the order matters. Each Switch method
 * replaces all four handlers together and also sets HTTPController.AppstoreHotRecommendedNavID.
 * The getters log an error and return null while their field is unset, so Init or
 * SwitchEditorEnvironment has to run first.
 */
using UnityEngine;
using IxvoRa.Class;

public class SDKEnvironment : Singleton<SDKEnvironment>
{
    /// <summary>
    /// 输入相关Environment
    /// </summary>
    IInputEnvironment currentInputEnvironment;
    /// <summary>
    /// 头显相关Environment
    /// </summary>
    IHeadEnvironment currentHeadEnvironment;
    /// <summary>
    /// 系统操作相关Environment
    /// </summary>
    ISettingsEnvironment currentSettingsEnvironment;
    /// <summary>
    /// 控制器操作相关Environment
    /// </summary>
    IControllerEnvironment currentControllerEnvironment;
    /// <summary>
    /// 版本操作相关Environment
    /// </summary>
    IVersionEnvironment currentVersionEnvironment;

    public void Init()
    {
        // Switching must come first: InitEventTrackingSdk reads the settings handler, which stays
        // null until a Switch method runs.
        SwitchVlaEnvironment();

        InitEventTrackingSdk();
    }

    /// <summary>
    /// Reads the tracking channel id from the settings handler and passes it, with
    /// GlobalConstant.CLIEND_ID, to InitEventTracking on the Java application object. Before any
    /// Switch method has run, GetSettingsEnvironment returns null and the call throws a
    /// NullReferenceException.
    /// </summary>
    public void InitEventTrackingSdk()
    {
        // Logged at error level, so it appears even in logs filtered down to errors.
        Debug.LogError("EventTrackingChannelId:" + GetSettingsEnvironment().GetEventTrackingChannelId());
        Singleton<JavaObjectContainer>.Instance.LormeRoApplicationObj.Call("InitEventTracking", GetSettingsEnvironment().GetEventTrackingChannelId(), GlobalConstant.CLIEND_ID);
    }

    /// <summary>
    /// Each getter follows the same rule: a null field means no Switch method has run yet, so it
    /// logs an error and returns null instead of a handler, and callers receive null.
    /// </summary>
    public IHeadEnvironment GetHeadEnvironment()
    {
        if (currentHeadEnvironment == null)
        {
            Debug.LogError("Please init SDKEnvironment first!! GetHeadEnvironment");
            return null;
        }
        return currentHeadEnvironment;
    }

    public IInputEnvironment GetInputEnvironment()
    {
        if (currentInputEnvironment == null)
        {
            Debug.LogError("Please init SDKEnvironment first!! GetInputEnvironment");
            return null;
        }
        return currentInputEnvironment;
    }

    public ISettingsEnvironment GetSettingsEnvironment()
    {
        if (currentSettingsEnvironment == null)
        {
            Debug.LogError("Please init SDKEnvironment first GetSettingsEnvironment");
            return null;
        }
        return currentSettingsEnvironment;
    }

    public IControllerEnvironment GetControllerEnvironment()
    {
        if (currentControllerEnvironment == null)
        {
            Debug.LogError("Please init SDKEnvironment first GetControllerEnvironment");
            return null;
        }
        return currentControllerEnvironment;
    }

    /// <summary>
    /// Public, unlike the other Switch methods, so it can replace the handlers chosen by Init;
    /// calling it after Init leaves event tracking set up with the earlier tracking id.
    /// </summary>
    public void SwitchEditorEnvironment()
    {
        // The editor reuses the Velbebex input and head handlers and the Velbebex navigation id, but pairs
        // them with no-op settings and editor controller handlers.
        HTTPController.AppstoreHotRecommendedNavID = "1a8dd8e86a7e486180e5f72c784633d1";
        currentInputEnvironment = new VelbebexInputEnvironment();
        currentHeadEnvironment = new VelbebexHeadEnvironment();
        currentSettingsEnvironment = new EditorSettingsEnvironment();
        currentControllerEnvironment = new EditorControllerEnvironment();
    }

    /// <summary>
    /// Sets the navigation id and all four handlers to their Velbebex variants; the settings
    /// handler's constructor reads JavaObjectContainer, so that container must be ready.
    /// </summary>
    private void SwitchVelbebexEnvironment()
    {
        HTTPController.AppstoreHotRecommendedNavID = "1a8dd8e86a7e486180e5f72c784633d1";
        currentInputEnvironment = new VelbebexInputEnvironment();
        currentHeadEnvironment = new VelbebexHeadEnvironment();
        currentSettingsEnvironment = new VelbebexSettingsEnvironment();
        currentControllerEnvironment = new VelbebexControllerEnvironment();
    }

    /// <summary>
    /// The Wave variants share the navigation id used by the Gvr, Hvr, NewHvr, HvrV3, Shadow and
    /// Vla switches.
    /// </summary>
    private void SwitchWaveEnvironment()
    {
        HTTPController.AppstoreHotRecommendedNavID = "1841ccbaad524329abcb5ff8ca7a383f";
        currentInputEnvironment = new WaveInputEnvironment();
        currentHeadEnvironment = new WaveHeadEnvironment();
        currentSettingsEnvironment = new WaveSettingsEnvironment();
        currentControllerEnvironment = new WaveControllerEnvironment();
    }

    /// <summary>
    /// BrasatorSettingsEnvironment takes its identity values from Constants rather than literals.
    /// </summary>
    private void SwitchBrasatorEnvironment()
    {
        HTTPController.AppstoreHotRecommendedNavID = "7ef30a02920d47db98ba08066d767bbe";
        currentInputEnvironment = new BrasatorInputEnvironment();
        currentHeadEnvironment = new BrasatorHeadEnvironment();
        currentSettingsEnvironment = new BrasatorSettingsEnvironment();
        currentControllerEnvironment = new BrasatorControllerEnvironment();
    }

    /// <summary>
    /// Uses a navigation id of its own, distinct from the one in the older Brasator switch.
    /// </summary>
    private void SwitchNewBrasatorEnvironment()
    {
        HTTPController.AppstoreHotRecommendedNavID = "7fc8bc11bbd946c6adf2464f1c08fe2d";
        currentInputEnvironment = new NewBrasatorInputEnvironment();
        currentHeadEnvironment = new NewBrasatorHeadEnvironment();
        currentSettingsEnvironment = new NewBrasatorSettingsEnvironment();
        currentControllerEnvironment = new NewBrasatorControllerEnvironment();
    }

    private void SwitchDpvrEnvironment()
    {
        HTTPController.AppstoreHotRecommendedNavID = "bc08ff865c7b476da6ab56260172503a";
        currentInputEnvironment = new DpvrInputEnvironment();
        currentHeadEnvironment = new DpvrHeadEnvironment();
        currentSettingsEnvironment = new DpvrSettingsEnvironment();
        currentControllerEnvironment = new DpvrControllerEnvironment();
    }

    /// <summary>
    /// GvrSettingsEnvironment reads JavaObjectContainer when built, even though all its requests
    /// are no-ops.
    /// </summary>
    private void SwitchGvrEnvironment()
    {
        HTTPController.AppstoreHotRecommendedNavID = "1841ccbaad524329abcb5ff8ca7a383f";
        currentInputEnvironment = new GvrInputEnvironment();
        currentHeadEnvironment = new GvrHeadEnvironment();
        currentSettingsEnvironment = new GvrSettingsEnvironment();
        currentControllerEnvironment = new GvrControllerEnvironment();
    }
    private void SwitchHvrEnvironment()
    {
        HTTPController.AppstoreHotRecommendedNavID = "1841ccbaad524329abcb5ff8ca7a383f";
        currentInputEnvironment = new HVRInputEnvironment();
        currentHeadEnvironment = new HvrHeadEnvironment();
        currentSettingsEnvironment = new HVRSettingsEnvironment();
        currentControllerEnvironment = new HvrControllerEnvironment();
    }

    /// <summary>
    /// Uses the NewHvr variant of every handler, including NewHVRSettingsEnvironment, whose
    /// tracking id is an empty string.
    /// </summary>
    private void SwitchNewHvrEnvironment()
    {
        HTTPController.AppstoreHotRecommendedNavID = "1841ccbaad524329abcb5ff8ca7a383f";
        currentInputEnvironment = new NewHVRInputEnvironment();
        currentHeadEnvironment = new NewHvrHeadEnvironment();
        currentSettingsEnvironment = new NewHVRSettingsEnvironment();
        currentControllerEnvironment = new NewHvrControllerEnvironment();
    }

    /// <summary>
    /// Differs from SwitchHvrEnvironment only in the input handler; the head, settings and
    /// controller handlers are the same Hvr types.
    /// </summary>
    private void SwitchHvrV3Environment()
    {
        HTTPController.AppstoreHotRecommendedNavID = "1841ccbaad524329abcb5ff8ca7a383f";
        currentInputEnvironment = new HVRV3InputEnvironment();
        currentHeadEnvironment = new HvrHeadEnvironment();
        currentSettingsEnvironment = new HVRSettingsEnvironment();
        currentControllerEnvironment = new HvrControllerEnvironment();
    }
    /// <summary>
    /// QiyiVRSettingsEnvironment logs the activity it reads while being constructed.
    /// </summary>
    private void SwithQiyiVREnvironment()
    {
        HTTPController.AppstoreHotRecommendedNavID = "bbac8653f20646bfa7e63688194d2a4f";
        currentInputEnvironment = new QiyiVRInputEnvironment();
        currentHeadEnvironment = new QiyiVRHeadEnvironment();
        currentSettingsEnvironment = new QiyiVRSettingsEnvironment();
        currentControllerEnvironment = new QiyiVRControllerEnvironment();
    }
    /// <summary>
    /// ShadowSettingsEnvironment returns null, not an empty string, for the store name and update
    /// channel id.
    /// </summary>
    private void SwitchShadowEnvironment()
    {
        HTTPController.AppstoreHotRecommendedNavID = "1841ccbaad524329abcb5ff8ca7a383f";
        currentInputEnvironment = new ShadowInputEnvironment();
        currentHeadEnvironment = new ShadowHeadEnvironment();
        currentSettingsEnvironment = new ShadowSettingsEnvironment();
        currentControllerEnvironment = new ShadowControllerEnvironment();
    }

    /// <summary>
    /// The switch that Init uses; the tracking id sent by InitEventTrackingSdk therefore comes from
    /// VlaSettingsEnvironment.
    /// </summary>
    private void SwitchVlaEnvironment()
    {
        HTTPController.AppstoreHotRecommendedNavID = "1841ccbaad524329abcb5ff8ca7a383f";
        currentInputEnvironment = new VlaInputEnvironment();
        currentHeadEnvironment = new VlaHeadEnvironment();
        currentSettingsEnvironment = new VlaSettingsEnvironment();
        currentControllerEnvironment = new VlaControllerEnvironment();
    }
}
