/*
 * Implements IHeadEnvironment for a rig where "Eye Left" is both the head transform and the left
 * eye camera, and "Eye Right" is the right eye. SetCanvasEventCamera points up to three named
 * canvases at the Eye Left camera. SetCameraMask strips the opposite eye's layer from each eye
 * camera, and the other members are empty or return defaults.
 */
using UnityEngine;

public class ShadowHeadEnvironment : IHeadEnvironment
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
        // Unguarded: if no active "Eye Left" exists, Find returns null and this throws, and so
        // does every caller of this method.
        return GameObject.Find("Eye Left").GetComponent<Transform>();
    }

    public void Recenter()
    {
    }

    public void SetCameraMask()
    {
        SingletonMono<JalreLiaPlayer>.Instance.leftMaterial.SetInt("useStereoIndex",0);
        SingletonMono<JalreLiaPlayer>.Instance.rightMaterial.SetInt("useStereoIndex",0);
        // Unlike QiyiVRHeadEnvironment, these lookups are unguarded, so a missing eye throws after
        // both materials have already been changed.
        var rightCamera = GameObject.Find("Eye Left").GetComponent<Camera>();
        var LeftCamera = GameObject.Find("Eye Right").GetComponent<Camera>();
        rightCamera.cullingMask &= ~(1 << LayerMask.NameToLayer("RightEye")); ;
        LeftCamera.cullingMask &= ~(1 << LayerMask.NameToLayer("LeftEye")); ;
    }

    public void SetCanvasEventCamera()
    {
        // The camera is read once, before the canvases. If Eye Left has no Camera component, every
        // found canvas gets a null worldCamera.
        var camera = GetHeadTransform().GetComponent<Camera>();
        var uICanvas = GameObject.Find("UICanvas");
        if (uICanvas != null)
        {
            var Canvas = uICanvas.GetComponent<Canvas>();
            if (Canvas != null)
            {
                Canvas.worldCamera = camera;
            }
        }
        var dialogCanvas = GameObject.Find("DialogCanvas");
        if (dialogCanvas != null)
        {
            var canvas = dialogCanvas.GetComponent<Canvas>();
            if (canvas != null)
            {
                canvas.worldCamera = camera;
            }
        }
        var TheatreWindow = GameObject.Find("TheatreWindow");
        if (TheatreWindow != null)
        {
            var canvas = TheatreWindow.GetComponent<Canvas>();
            if (canvas != null)
            {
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
