/*
 * Implements IHeadEnvironment for a rig with "Head" as the head transform and "LeftEye" and
 * "RightEye" as eye cameras. SetCanvasEventCamera gives the Head object's Camera to the UICanvas,
 * DialogCanvas and TheatreWindow canvases when each is present. SetCameraMask resets the player's
 * stereo index and strips the opposite eye's layer from each eye camera.
 */
using UnityEngine;

public class VelbebexHeadEnvironment : IHeadEnvironment
{
    public SpriteRenderer gazeRenderer;

    public void SetCanvasEventCamera()
    {
        // A missing Head object throws inside GetHeadTransform. If Head carries no Camera, this is
        // null and each found canvas gets a null worldCamera.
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

    //HMD视线方向的transform
    public Transform GetHeadTransform()
    {
        return GameObject.Find("Head").GetComponent<Transform>();
    }
    
    public void Recenter() { }

    public void ShowGazeCursor(bool isShow)
    {
    }

    public void SetCameraMask()
    {
        SingletonMono<JalreLiaPlayer>.Instance.leftMaterial.SetInt("useStereoIndex", 0);
        SingletonMono<JalreLiaPlayer>.Instance.rightMaterial.SetInt("useStereoIndex", 0);
        var rightCamera = GameObject.Find("LeftEye").GetComponent<Camera>();
        var LeftCamera = GameObject.Find("RightEye").GetComponent<Camera>();
        // The object names and layer names match here, and the LeftEye camera drops the RightEye
        // layer bit. If that layer were 10, the mask would lose bit value 1024.
        rightCamera.cullingMask &= ~(1 << LayerMask.NameToLayer("RightEye")); ;
        LeftCamera.cullingMask &= ~(1 << LayerMask.NameToLayer("LeftEye")); ;
    }
    public void ChangeSaloonEyeBuffer() { }
    public void ChangeTheatreEyeBuffer() { }
    public Vector3 GetCurrentPointer()
    {
        return Vector3.zero;
    }
    public Camera GetCamera()
    {
        // Returns null, even though SetCanvasEventCamera finds a camera on Head.
        return null;
    }

    public string GetLeftCameraName()
    {
        return "LeftEye";
    }

    public string GetRightCameraName()
    {
        return "RightEye";
    }

	public void ShowControllerRender(bool show)
	{
	}
}
