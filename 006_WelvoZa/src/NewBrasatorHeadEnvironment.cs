/*
 * Implements IHeadEnvironment for a single-camera scene where the head and both eye names resolve
 * to "Main Camera". SetCameraMask only sets useStereoIndex to 1 on both player materials, and
 * every other member is empty or returns a default.
 */
using UnityEngine;

public class NewBrasatorHeadEnvironment: IHeadEnvironment
{

    public void SetCanvasEventCamera() { }

    //HMD视线方向的transform
    public Transform GetHeadTransform()
    {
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
