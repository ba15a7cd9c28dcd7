/*
 * Implements IHeadEnvironment for a rig with CenterEyeAnchor as the head and LeftEyeAnchor and
 * RightEyeAnchor as eye cameras. ShowGazeCursor finds its reticle and ray objects again on every
 * call and toggles their renderers. SetCameraMask clears the opposite eye's layer from each eye
 * camera's culling mask.
 */
using UnityEngine;

public class DpvrHeadEnvironment : IHeadEnvironment
{
    GameObject _DpnHMDPointer;

    public GameObject gazeRenderer;
    public GameObject controllerRender;

    public void SetCanvasEventCamera() { }

    //HMD视线方向的transform
    public Transform GetHeadTransform()
    {
        return GameObject.Find("CenterEyeAnchor").transform;
    }


    public void Recenter() { }

    public void ShowGazeCursor(bool isShow)
    {
        // These lookups run on every call and overwrite the public fields, so any value assigned
        // to them earlier is replaced, with null if the object is absent.
        gazeRenderer = GameObject.Find("ReticlePointer");
        controllerRender = GameObject.Find("Ray");

		// Each object is optional, but a found object without a Renderer makes GetComponent return
		// null and the .enabled assignment throw.
		if (gazeRenderer != null)
			gazeRenderer.GetComponent<Renderer>().enabled = isShow;
		if (controllerRender != null)
			controllerRender.GetComponent<Renderer>().enabled = isShow;
            
    }

    public void SetCameraMask()
    {
        SingletonMono<JalreLiaPlayer>.Instance.leftMaterial.SetInt("useStereoIndex", 0);
        SingletonMono<JalreLiaPlayer>.Instance.rightMaterial.SetInt("useStereoIndex", 0);
        var rightCamera = GameObject.Find("LeftEyeAnchor").GetComponent<Camera>();
        var LeftCamera = GameObject.Find("RightEyeAnchor").GetComponent<Camera>();
        // Example: if RightEye were layer 9, 1 << 9 is 512 and &= ~512 clears only that bit, so
        // other layers stay visible. The LeftEyeAnchor camera loses RightEye and the
        // RightEyeAnchor camera loses LeftEye.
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
        return null;
    }

    public string GetLeftCameraName()
    {
        return "LeftEyeAnchor";
    }

    public string GetRightCameraName()
    {
        return "RightEyeAnchor";
    }

	public void ShowControllerRender(bool show)
	{
	}

}
