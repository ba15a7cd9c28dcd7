/*
 * Head-mounted display services a platform supplies: head pose, recentering, gaze cursor, camera
 * and eye-buffer setup, and controller model visibility.
 */
using UnityEngine;

/// <summary>
/// 头显相关Environment
/// </summary>
public interface IHeadEnvironment
{
    void SetCanvasEventCamera();
    Transform GetHeadTransform();
    void Recenter();
    void ShowGazeCursor(bool isShow);
    void SetCameraMask();
    void ChangeSaloonEyeBuffer();
    void ChangeTheatreEyeBuffer();
    Vector3 GetCurrentPointer();
    Camera GetCamera();
    string GetLeftCameraName();
    string GetRightCameraName();
    void ShowControllerRender(bool show);
}
