/*
 * Listens for change_screen_rotation from Awake until OnDestroy, stores the code and sets
 * Screen.orientation. The orientation getters read Screen.orientation at each call, so they can
 * differ from RotationState until the device has actually rotated.
 */
using IxvoRa.Class;
using UnityEngine;

/// <summary>
/// 屏幕方向
/// </summary>
public enum screenOrientation
{
    portrait,
    landScape,
}

/// <summary>
/// 屏幕方向管理: 收到 change_screen_rotation 消息时转屏(1 竖屏, 0/2/3 横屏)并记下方向代码
/// </summary>
public class ScreenChangeManager : SingletonSuperMono<ScreenChangeManager>
{
    /// <summary>
    /// 最近一次请求的方向代码(见 ChangeScreenRotationMessage)
    /// </summary>
    public int RotationState { get; private set; } = 1;

    public screenOrientation CurrentOrientation
    {
        get
        {
            // Every orientation other than Portrait and PortraitUpsideDown, including AutoRotation
            // and Unknown, counts as landscape.
            return Screen.orientation == ScreenOrientation.Portrait || Screen.orientation == ScreenOrientation.PortraitUpsideDown
                ? screenOrientation.portrait
                : screenOrientation.landScape;
        }
    }

    public bool IsPortrait
    {
        get { return CurrentOrientation == screenOrientation.portrait; }
    }

    public bool IsLandscape()
    {
        return CurrentOrientation == screenOrientation.landScape;
    }

    private void Awake()
    {
        SingletonSuperMono<NotificationCenter>.Instance.AddObsever("change_screen_rotation", OnChangeScreenRotation);
    }

    private void OnDestroy()
    {
        // The ?. skips removal when the notification center instance is already null during
        // teardown.
        SingletonSuperMono<NotificationCenter>.Instance?.RemoveObsever("change_screen_rotation", OnChangeScreenRotation);
    }

    private void OnChangeScreenRotation(AbstractNotificationMessage message)
    {
        ChangeScreenRotationMessage rotationMessage = message as ChangeScreenRotationMessage;
        // Messages of another type under the same name are ignored.
        if (rotationMessage == null)
        {
            return;
        }
        RotationState = rotationMessage.rotation;
        // Only code 1 maps to portrait; any other code, such as 0, 2 or 3, uses LandscapeLeft.
        Screen.orientation = rotationMessage.rotation == 1 ? ScreenOrientation.Portrait : ScreenOrientation.LandscapeLeft;
    }
}
