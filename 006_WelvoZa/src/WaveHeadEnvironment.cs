/*
 * Implements IHeadEnvironment for a rig with "head" as the head transform and "Eye Left" and "Eye
 * Right" as eye cameras. SetCanvasEventCamera gives the head object's Camera to the UICanvas,
 * DialogCanvas and TheatreWindow canvases when present. SetCameraMask resets the player's stereo
 * index and masks the opposite eye's layer out of each eye camera.
 */
using UnityEngine;

public class WaveHeadEnvironment : IHeadEnvironment
{
    public SpriteRenderer gazeRenderer;

    public void SetCanvasEventCamera()
    {
        // No guard: a missing head object throws, and a head without a Camera gives each found
        // canvas a null worldCamera.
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
        // The name is lower-case "head", and GameObject.Find matches names exactly, so an object
        // named "Head" is not found.
        return GameObject.Find("head").GetComponent<Transform>();
    }
    
    public void Recenter() { }

    public void ShowGazeCursor(bool isShow)
    {
    }

    public void SetCameraMask()
    {
        SingletonMono<JalreLiaPlayer>.Instance.leftMaterial.SetInt("useStereoIndex", 0);
        SingletonMono<JalreLiaPlayer>.Instance.rightMaterial.SetInt("useStereoIndex", 0);
        var rightCamera = GameObject.Find("Eye Left").GetComponent<Camera>();
        var LeftCamera = GameObject.Find("Eye Right").GetComponent<Camera>();
        // The "Eye Left" camera loses the RightEye layer and "Eye Right" loses LeftEye. Both
        // lookups are unguarded and run after the materials are set.
        rightCamera.cullingMask &= ~(1 << LayerMask.NameToLayer("RightEye")); ;
        LeftCamera.cullingMask &= ~(1 << LayerMask.NameToLayer("LeftEye")); ;
    }

    public Vector3 GetCurrentPointer()
    {
        return Vector3.zero;
    }

    public Camera GetCamera()
    {
        return null;
    }

    public string GetLeftCameraName()
    {
        return "Eye Left";
    }

    public string GetRightCameraName()
    {
        return "Eye Right";
    }

    public void ChangeSaloonEyeBuffer()
    {
        
    }

    public void ChangeTheatreEyeBuffer()
    {
        
    }

	public void ShowControllerRender(bool show)
	{
		// Forwards to ShowGazeCursor, which is empty, so the call has no effect.
		ShowGazeCursor(show);
	}
}
