/*
 * Implements IHeadEnvironment for a rig with "Eye Left" and "Eye Right" eye cameras.
 * GetHeadTransform returns null, so SetCanvasEventCamera returns at its first check and never
 * reaches the canvas assignments. SetCameraMask is the only member with effects: it resets the
 * player's stereo index and masks each eye camera that is present, logging each lookup.
 */
using UnityEngine;

public class QiyiVRHeadEnvironment : IHeadEnvironment
{
    public void ChangeSaloonEyeBuffer()
    {
        
    }

    public void ChangeTheatreEyeBuffer()
    {
        
    }

    public Camera GetCamera()
    {
        return null;
    }

    public Vector3 GetCurrentPointer()
    {
        return Vector3.zero;
    }

    public Transform GetHeadTransform()
    {
        // Returns null. SetCanvasEventCamera checks for this null and exits.
        return null;
    }

    public void Recenter()
    {
        
    }

    public void SetCameraMask()
    {
        SingletonMono<JalreLiaPlayer>.Instance.leftMaterial.SetInt("useStereoIndex", 0);
        SingletonMono<JalreLiaPlayer>.Instance.rightMaterial.SetInt("useStereoIndex", 0);
        var leftCameraGameobject = GameObject.Find("Eye Left");
        // The null-conditional ?.name keeps the log from throwing when the object is missing.
        // Concatenating null then logs the prefix alone.
        Debug.LogError("leftCameraGameobject" + leftCameraGameobject?.name);
        if (leftCameraGameobject != null) {
            leftCameraGameobject.GetComponent<Camera>().cullingMask &= ~(1 << LayerMask.NameToLayer("RightEye"));
        }
        var rightCameraGameobject = GameObject.Find("Eye Right");
        Debug.LogError("rightCameraGameobject" + rightCameraGameobject?.name);
        if (rightCameraGameobject != null) {
            rightCameraGameobject.GetComponent<Camera>().cullingMask &= ~(1 << LayerMask.NameToLayer("LeftEye"));
        }
    }

    public void SetCanvasEventCamera()
    {
        // Each guard calls GetHeadTransform afresh. With its null result, the method ends here.
        if (GetHeadTransform() == null) {
            return;
        }
        if (GetHeadTransform().GetComponent<Camera>() == null) {
            return;
        }
        var camera = GetHeadTransform().GetComponent<Camera>();
        // Each of the three canvases is optional: a missing object or Canvas component is skipped,
        // and the others still get the camera.
        var uICanvas = GameObject.Find("UICanvas");
        if (uICanvas != null) {
            var Canvas = uICanvas.GetComponent<Canvas>();
            if (Canvas != null) {
                Canvas.worldCamera = camera;
            }
        }
        var dialogCanvas = GameObject.Find("DialogCanvas");
        if (dialogCanvas != null) {
            var canvas = dialogCanvas.GetComponent<Canvas>();
            if (canvas != null) {
                canvas.worldCamera = camera;
            }
        }
        var TheatreWindow = GameObject.Find("TheatreWindow");
        if (TheatreWindow != null) {
            var canvas = TheatreWindow.GetComponent<Canvas>();
            if (canvas != null) {
                canvas.worldCamera = camera;
            }
        }
    }

    public void ShowGazeCursor(bool isShow)
    {
    }

    public string GetLeftCameraName()
    {
        return "Eye Left";
    }

    public string GetRightCameraName()
    {
        return "Eye Right";
    }

	public void ShowControllerRender(bool show)
	{
	}

}
