/*
 * Tests the headset head and input environments, the switch between cardboard and normal view, and
 * gyro recentring. Each test drives the engine frame by frame through EngineLoop. The constructor
 * initialises SDKEnvironment as the windows controller's start does, so both environments exist
 * before any test. Scene objects are found by name or made when absent, as other tests may have
 * made them. The second and third tests restore the shared state they change in finally blocks:
 * screen orientation, the centre line, objects they made and the gyro attitude.
 */
using LANMETO.Engine;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests;

public class DeviceTests
{
    public DeviceTests()
    {
        // Only the getter's effect is wanted; the value is discarded.
        _ = World.DataDir;
        SDKEnvironment.Instance.Init(); // as LormeroWindowsController.Start does
    }

    [Fact]
    public void ChosenHeadsetEnvironmentWiresCameraAndCanvases()
    {
        IHeadEnvironment head = SDKEnvironment.Instance.GetHeadEnvironment();
        IInputEnvironment input = SDKEnvironment.Instance.GetInputEnvironment();
        Assert.IsType<VlaHeadEnvironment>(head);
        // The scene's camera and dialog canvas (other tests may have made them already).
        var camera = (GameObject.Find("LanmetoCamera") ?? new GameObject("LanmetoCamera", typeof(Camera))).GetComponent<Camera>();
        var dialog = GameObject.Find("DialogCanvas") ?? new GameObject("DialogCanvas", typeof(RectTransform), typeof(Canvas));

        head.SetCanvasEventCamera();
        // SetCanvasEventCamera set the dialog canvas's worldCamera to the scene camera.
        Assert.Same(camera, dialog.GetComponent<Canvas>().worldCamera);
        input.SetCanvasRaycast(dialog, false); // adds the raycaster the canvas lacks
        Assert.False(dialog.GetComponent<GraphicRaycaster>().enabled);
        input.SetCanvasRaycast(dialog, true);
        Assert.True(dialog.GetComponent<GraphicRaycaster>().enabled);
    }

    [Fact]
    public void CardboardOnAndNativeBackOffAndTheViewFollows()
    {
        var native = new GameObject("MGCardBoardNative").AddComponent<MGCardBoardNative>();
        var gaze = new GameObject("Gaze").AddComponent<VlaGazeInput>();
        GameObject cursor = gaze.uiObject = new GameObject("GazeCursor");
        GameObject line = LanmetoManager.SDK.centerLine = new GameObject("CenterLine");
        ScreenOrientation before = Screen.orientation;
        try
        {
            EngineLoop.Frame(); // Start: the app begins in the normal view
            Assert.False(cursor.activeSelf);
            MGCardBoardNative.ChangeToVRMode(ScreenOrientation.Portrait);
            // One tuple checks VR mode, the gaze cursor and the centre line together.
            Assert.Equal((true, true, true), (LanmetoManager.SDK.IsVRMode, cursor.activeSelf, line.activeSelf)); // landscape screen

            // Going landscape first lets the later Portrait check show that the back restores the
            // orientation ChangeToVRMode was given.
            Screen.orientation = ScreenOrientation.LandscapeLeft;
            MGVRAndroidRouter.AndroidCallBackMethod(1, ""); // the native side's back
            // Waits over frames, as the exit does not take effect within the call.
            World.RunUntil(() => !LanmetoManager.SDK.IsVRMode);
            Assert.Equal(ScreenOrientation.Portrait, Screen.orientation); // kept on entering VR
            Assert.Equal((false, false), (cursor.activeSelf, line.activeSelf));
        }
        finally
        {
            // Cleared before the objects are destroyed, so the SDK keeps no destroyed line; the
            // last frame lets Destroy take effect.
            LanmetoManager.SDK.centerLine = null;
            Screen.orientation = before;
            foreach (var o in new[] { native.gameObject, gaze.gameObject, cursor, line }) UnityEngine.Object.Destroy(o);
            EngineLoop.Frame();
        }
    }

    [Fact]
    public void RecentreMakesTheHeadingForwardAndTurnsCountFromIt()
    {
        // Turning the phone by a degrees about the gyro's z axis turns the head by -a about y.
        static Quaternion Heading(float a) => Quaternion.Euler(0, 0, a) * Quaternion.Euler(90, 0, 0);
        Transform head = LanmetoGyroCtrl.GyroCtrl.transform;
        try
        {
            Input.gyro.attitude = Heading(40);
            EngineLoop.Frame();
            // The last argument is the precision, one decimal place.
            Assert.Equal(320f, head.rotation.eulerAngles.y, 1);
            SDKEnvironment.Instance.GetHeadEnvironment().Recenter();
            EngineLoop.Frame();
            // Compared as strings, as Vector3 formats its values rounded, so tiny float errors do
            // not fail the test.
            Assert.Equal(Vector3.forward.ToString(), head.forward.ToString()); // level, straight ahead
            Input.gyro.attitude = Heading(70);
            EngineLoop.Frame();
            Assert.Equal(330f, head.rotation.eulerAngles.y, 1);
            // The SDK's head pose reports the same rotation as the gyro-driven transform.
            Assert.Equal(head.rotation, LanmetoManager.SDK.HeadPose.Orientation);
        }
        finally
        {
            // Resets the attitude and recentres, so later tests start facing straight ahead.
            Input.gyro.attitude = Quaternion.identity;
            LanmetoGyroCtrl.GyroCtrl.Recenter();
        }
    }
}
