/*
 * Implements IHeadEnvironment for a rig with "Camera Center" as the head and "Left Camera" and
 * "Right Camera" as the eyes. SetCameraMask resets the player's stereo index to 0 and removes the
 * opposite eye's layer from each eye camera. ShowGazeCursor toggles a LineRenderer that is found
 * once and cached in a private field.
 */
using UnityEngine;

public class HvrHeadEnvironment : IHeadEnvironment
{

    //HMD视线方向的transform
    public Transform GetHeadTransform()
    {
        return GameObject.Find("Camera Center").GetComponent<Transform>();
    }

    public void Recenter()
    {
    }

    public void SetCameraMask()
    {
        SingletonMono<JalreLiaPlayer>.Instance.leftMaterial.SetInt("useStereoIndex", 0);
        SingletonMono<JalreLiaPlayer>.Instance.rightMaterial.SetInt("useStereoIndex", 0);
        // Both lookups are unguarded: a missing camera object or Camera component throws before
        // either culling mask is changed, although the materials are already set.
        var rightCamera = GameObject.Find("Left Camera").GetComponent<Camera>();
        var LeftCamera =  GameObject.Find("Right Camera").GetComponent<Camera>();
        rightCamera.cullingMask &= ~(1 << LayerMask.NameToLayer("RightEye")); ;
        LeftCamera.cullingMask &= ~(1 << LayerMask.NameToLayer("LeftEye")); ;
    }

    public void SetCanvasEventCamera() { }
    LineRenderer controllerLineRender;
    public void ShowGazeCursor(bool isShow)
    {
        if (controllerLineRender == null) {
            // Cached after the first call. If the LineRender object is later destroyed, Unity's
            // overloaded null check is true and the lookup runs again.
            controllerLineRender = GameObject.Find("LineRender").GetComponent<LineRenderer>();
        }
        controllerLineRender.enabled = isShow;
    }
    
    public void ChangeSaloonEyeBuffer() { }
    public void ChangeTheatreEyeBuffer() { }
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
        return "Left Camera";
    }

    public string GetRightCameraName()
    {
        return "Right Camera";
    }

	public void ShowControllerRender(bool show)
	{
	}

	public GameObject HVRLeftController;
    public GameObject HVRRightController;
}
