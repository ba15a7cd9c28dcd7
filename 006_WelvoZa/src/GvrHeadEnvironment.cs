/*
 * Implements IHeadEnvironment for a rig with "Main Camera" as the head and "Main Camera Left" and
 * "Main Camera Right" as eye cameras. SetCameraMask strips the opposite eye's layer from each eye
 * camera that exists and skips missing ones. ShowGazeCursor finds the reticle renderer once and
 * reuses it.
 */
using UnityEngine;

public class GvrHeadEnvironment : IHeadEnvironment
{
    public Renderer gazeRenderer;
    //HMD视线方向的transform
    public Transform GetHeadTransform()
    {
        return GameObject.Find("Main Camera").transform;
    }

    public void Recenter()
    {
    }

    public void SetCameraMask()
    {
        SingletonMono<JalreLiaPlayer>.Instance.leftMaterial.SetInt("useStereoIndex", 0);
        SingletonMono<JalreLiaPlayer>.Instance.rightMaterial.SetInt("useStereoIndex", 0);
        // Logs at error level on every call.
        Debug.LogError("Set Gvr CameraMask");
        var gameObject = GameObject.Find("Main Camera Left");
        if (gameObject != null) {
            gameObject.GetComponent<Camera>().cullingMask &= ~(1 << LayerMask.NameToLayer("RightEye"));
        }
        var gameObject1 = GameObject.Find("Main Camera Right");
        if (gameObject1 != null) {
            gameObject1.GetComponent<Camera>().cullingMask &= ~(1 << LayerMask.NameToLayer("LeftEye"));
        }
    }

    public void SetCanvasEventCamera() { }

    public void ShowGazeCursor(bool isShow)
    {
        // The lookup runs only while the field is null. If GvrReticlePointer is absent, Find
        // returns null and this line throws.
        if(gazeRenderer == null)
		{
            gazeRenderer = GameObject.Find("GvrReticlePointer").GetComponent<MeshRenderer>();
        }
        gazeRenderer.enabled = isShow;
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
        // Gives the right-named object for the left eye, and GetRightCameraName gives the
        // left-named one; callers receive these names exactly as written.
        return "Main Camera Right";
    }

    public string GetRightCameraName()
    {
        return "Main Camera Left";
    }

	public void ShowControllerRender(bool show)
	{
	}
}
