/*
 * Implements IHeadEnvironment for a rig whose head is "Camera Center" and whose eyes are "Left
 * Camera" and "Right Camera". It matches HvrHeadEnvironment member for member, except that it has
 * no controller fields.
 */
using UnityEngine;

public class NewHvrHeadEnvironment : IHeadEnvironment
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
        var rightCamera = GameObject.Find("Left Camera").GetComponent<Camera>();
        var LeftCamera =  GameObject.Find("Right Camera").GetComponent<Camera>();
        // The "Left Camera" object drops the RightEye layer and "Right Camera" drops LeftEye, so
        // each eye renders only its own layer plus the shared ones.
        rightCamera.cullingMask &= ~(1 << LayerMask.NameToLayer("RightEye")); ;
        LeftCamera.cullingMask &= ~(1 << LayerMask.NameToLayer("LeftEye")); ;
    }

    public void SetCanvasEventCamera() { }
    LineRenderer controllerLineRender;
    public void ShowGazeCursor(bool isShow)
    {
        if (controllerLineRender == null) {
            // Found once and kept in the private field. A missing LineRender object makes this
            // line throw.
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
}
