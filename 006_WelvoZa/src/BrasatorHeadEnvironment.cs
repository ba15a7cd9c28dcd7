/*
 * Implements IHeadEnvironment for a scene where the head and both eye names all resolve to one
 * object named "Main Camera". Most members are empty or return defaults, and SetCameraMask is the
 * only one that changes state, on the shared player's materials.
 */
using UnityEngine;

/// <summary>
/// Single-camera adapter, the same as NewBrasatorHeadEnvironment.
/// </summary>
public class BrasatorHeadEnvironment: IHeadEnvironment
{

    public void SetCanvasEventCamera() { }

    //HMD视线方向的transform
    public Transform GetHeadTransform()
    {
        // GameObject.Find returns null when no active object has this name, so the .transform
        // access then throws.
        return GameObject.Find("Main Camera").transform;
    }
    
    public void Recenter() { }


    public GameObject gazeRenderer;
    public GameObject controller;

    public void ShowGazeCursor(bool isShow)
    {
    }

    public void SetCameraMask()
    {
        // Sets useStereoIndex to 1 on both player materials, where the stereo rigs set 0. No eye
        // camera is masked here.
        SingletonMono<JalreLiaPlayer>.Instance.leftMaterial.SetInt("useStereoIndex", 1);
        SingletonMono<JalreLiaPlayer>.Instance.rightMaterial.SetInt("useStereoIndex", 1);
    }
    public void ChangeSaloonEyeBuffer() { }
    public void ChangeTheatreEyeBuffer() { }
    public Vector3 GetCurrentPointer()
    {
        return Vector3.zero;
    }

    public Camera GetCamera()
    {
        // Returns null rather than the Main Camera component.
        return null;
    }

    public string GetLeftCameraName()
    {
        return "Main Camera";
    }

    public string GetRightCameraName()
    {
        return "Main Camera";
    }

	public void ShowControllerRender(bool show)
	{
	}
}
