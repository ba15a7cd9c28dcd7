/*
 * Drives a camera rig by combining gyroscope attitude with touch dragging. Awake builds one gyro
 * controller and one touch controller around the camera transform. Update runs the easing after a
 * touch is released, and LateUpdate applies touch input and gyro rotation only after
 * OpenCameraUpdate has set the update flag. The gyro lock is a static flag, so every instance
 * shares it, and the touch controller reads it when a drag ends.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CameraController : MonoBehaviour
{
    public Transform cameraTransform;
    bool CameraUpdateFlag = false;

    public CameraGyroController gyroController;
    public CameraTouchController touchController;

    public bool needTouch;

    private static bool lockGyroControl;
    public static bool LockGyroControl
    {
        get
        {
            return lockGyroControl;
        }
    }

    private void Awake()
    {
        if (cameraTransform == null)
        {
            cameraTransform = GetComponentInChildren<Camera>(true).transform;
        }
        gyroController = new CameraGyroController(transform, cameraTransform);
        touchController = new CameraTouchController(cameraTransform);

        // Touch control is enabled in every scene except the one named MainScene.
        needTouch = !SceneManager.GetActiveScene().name.Equals("MainScene");
    }

    // Start is called before the first frame update
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        if (needTouch && !LockGyroControl)
        {
            touchController.UpdateCameraPositionWithAnimation();
        }
    }

    private void LateUpdate()
    {
        if (CameraUpdateFlag == false)
        {
            return;
        }

        // Touch runs before gyro. Touch sets the camera's own local rotation while gyro rotates
        // this parent transform, so the two rotations combine.
        if (needTouch)
        {
            touchController.UpdateCamera();
        }
        if (!LockGyroControl)
        {
            gyroController.UpdateCamera();
        }
    }


    public void SwitchLockGyroControl(bool isLock)
    {
        lockGyroControl = isLock;

        // Null-conditional because touchController does not exist until Awake has run, while the
        // static lock flag is set either way.
        touchController?.SetDeltaAngle(isLock);
    }

    /// <summary>
    /// 摄像机复位
    /// </summary>
    public void Relocation()
    {
        gyroController.Relocation();

        touchController.Relocation();
    }

    //关闭摄像机更新标志
    public void CloseCameraUpdate()
    {
        CameraUpdateFlag = false;
    }

    //打开摄像机更新标志
    public void OpenCameraUpdate()
    {
        CameraUpdateFlag = true;
    }

    public void AddListenerCarmeraRotateTransform(Transform transform)
    {
        gyroController.AddListenerCarmeraRotateTransform(transform);
    }

    public void RemoveListenerCarmeraRotateTransform(Transform transform)
    {
        gyroController.RemoveListenerCarmeraRotateTransform(transform);
    }
}
