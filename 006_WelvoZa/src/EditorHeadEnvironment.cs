/*
 * Implements IHeadEnvironment for editor play, with one object named "Camera" serving as the head
 * and as both eyes. Apart from these lookups, every member is empty or returns a default.
 */
using UnityEngine;

public class EditorHeadEnvironment : IHeadEnvironment
{
    public void SetCanvasEventCamera()
    {
    }

    public Transform GetHeadTransform()
    {
        return GameObject.Find("Camera").GetComponent<Transform>();
    }

    public void Recenter()
    {
    }

    public void ShowGazeCursor(bool isShow)
    {
    }


    public void SetCameraMask() { }

    public void ChangeSaloonEyeBuffer() { }
    public void ChangeTheatreEyeBuffer() { }
    public Vector3 GetCurrentPointer()
    {
        return Vector3.zero;
    }

    public Camera GetCamera()
    {
        // Goes through GetHeadTransform, so it throws if no "Camera" object exists and returns
        // null if that object has no Camera component.
        return GetHeadTransform().GetComponent<Camera>();
    }

    public string GetLeftCameraName()
    {
        return "Camera";
    }

    public string GetRightCameraName()
    {
        return "Camera";
    }

	public void ShowControllerRender(bool show)
	{
	}

}
