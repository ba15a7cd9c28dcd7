/*
 * Implements IHeadEnvironment on the LANMETO engine, with LanmetoCamera as the head and main
 * camera and LeftCamera and RightCamera as the eyes. SetCanvasEventCamera caches the LanmetoCamera
 * camera and points the named canvases at it. Recenter forwards to LanmetoManager.
 * GetCurrentPointer turns the input module's mouse position into a world point. GetCamera and
 * GetCurrentPointer resolve the camera through GetHeadTransform on every call instead of using the
 * cached field.
 */
using LANMETO.Engine;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Adapter for scenes with LanmetoCamera, LeftCamera, RightCamera and a LanmetoManager.
/// </summary>
public class VlaHeadEnvironment : IHeadEnvironment
{
    /// <summary>
    /// Filled lazily by SetCanvasEventCamera, and no other member reads it.
    /// </summary>
    private Camera mainCamera;
    public void SetCanvasEventCamera()
    {
        // The camera is cached after the first lookup; a missing LanmetoCamera throws here.
        if(mainCamera == null )
            mainCamera = GameObject.Find("LanmetoCamera").GetComponent<Camera>();
        var uICanvas = GameObject.Find("UICanvas");
        if (uICanvas != null)
        {
            var Canvas = uICanvas.GetComponent<Canvas>();
            if (Canvas != null)
            {
                Canvas.worldCamera = mainCamera;
            }
        }
        var dialogCanvas = GameObject.Find("DialogCanvas");
        if (dialogCanvas != null)
        {
            var canvas = dialogCanvas.GetComponent<Canvas>();
            if (canvas != null)
            {
                canvas.worldCamera = mainCamera;
            }
        }
        var TheatreWindow = GameObject.Find("TheatreWindow");
        if (TheatreWindow != null)
        {
            var canvas = TheatreWindow.GetComponent<Canvas>();
            if (canvas != null)
            {
                canvas.worldCamera = mainCamera;
            }
        }
    }

    //HMD视线方向的transform
    public Transform GetHeadTransform()
    {
        return GameObject.Find("LanmetoCamera").GetComponent<Transform>();
    }
    
    public void Recenter()
    {
        // Recentering is skipped if LanmetoManager is absent; it throws if the object lacks that
        // component.
        var lanmetoManager = GameObject.Find("LanmetoManager");
        if(lanmetoManager != null)
        {
            lanmetoManager.GetComponent<LanmetoManager>().ReCenter();
        }
    }

    public void ShowGazeCursor(bool isShow)
    {
    }
    
    public void SetCameraMask()
    {
        SingletonMono<JalreLiaPlayer>.Instance.leftMaterial.SetInt("useStereoIndex", 0);
        SingletonMono<JalreLiaPlayer>.Instance.rightMaterial.SetInt("useStereoIndex", 0);
        var rightCamera = GameObject.Find("LeftCamera").GetComponent<Camera>();
        var LeftCamera = GameObject.Find("RightCamera").GetComponent<Camera>();
        rightCamera.cullingMask &= ~(1 << LayerMask.NameToLayer("RightEye")); ;
        LeftCamera.cullingMask &= ~(1 << LayerMask.NameToLayer("LeftEye")); ;
    }
    public void ChangeSaloonEyeBuffer() { }
    public void ChangeTheatreEyeBuffer() { }
    public Vector3 GetCurrentPointer()
    {
        Camera cam = GetCamera();
        // FindObjectOfType returns null when no VlaStandaloneInputModule is active, and the next
        // line then throws.
        VlaStandaloneInputModule vlastandalone = GameObject.FindObjectOfType<VlaStandaloneInputModule>();
        GameObject CurrentFocusObject = vlastandalone.GetCurrentFocusedGameObject();
        Vector2 mousePosition = new Vector2(vlastandalone.MousePosition.x, vlastandalone.MousePosition.y);
        // Fallback depth of one world unit in front of the camera, used when nothing is focused.
        float distanceToScreen = 1.0f;
        if(CurrentFocusObject != null)
        { 
            // The z of WorldToScreenPoint is the object's depth from the camera in world units, so
            // the pointer lands at that object's depth. Example: an object 3 units ahead gives z =
            // 3, and the mouse point is unprojected 3 units out.
            distanceToScreen = cam.WorldToScreenPoint(CurrentFocusObject.transform.position).z;
        }

        // ScreenToWorldPoint takes the pixel x and y plus that depth; only x and y of
        // MousePosition are used.
        return cam.ScreenToWorldPoint(new Vector3(mousePosition.x, mousePosition.y, distanceToScreen)); ;
    }

    public Camera GetCamera()
    {
        // Throws if LanmetoCamera is absent. Returns null if that object has no Camera, and
        // GetCurrentPointer then throws.
        return GetHeadTransform().GetComponent<Camera>();
    }

    public string GetLeftCameraName()
    {
        return "LeftCamera";
    }

    public string GetRightCameraName()
    {
        return "RightCamera";
    }

	public void ShowControllerRender(bool show)
	{
	}
}
