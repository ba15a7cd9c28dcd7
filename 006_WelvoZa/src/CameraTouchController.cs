/*
 * Rotates the camera with one-finger drags and changes field of view with two-finger pinches, then
 * eases the vertical tilt back to level after a drag ends. UpdateCamera reads touches each frame
 * and accumulates finger movement in deltaAngle, mapping x to yaw and y to pitch. Ending a drag
 * arms moveEnd and seeds PostionY and OffsetY. UpdateCameraPositionWithAnimation then shrinks
 * PostionY toward zero over the following frames. OffsetY and PostionY are static, so every
 * instance shares the easing state.
 */
using UnityEngine;

public class CameraTouchController
{
    private Transform cameraTransform;


    Vector3 startFingerPos;
    Vector3 nowFingerPos;
    Vector3 direction;
    private bool isTouchUI = false;

    Vector3 cameraStartRotation = Vector3.zero;//滑动之前摄像机的旋转欧拉角

    Touch oldTouch1;
    Touch oldTouch2;
    /// <summary>
    /// Accumulated finger travel in screen pixels. x drives yaw at RotateSpeed degrees per pixel,
    /// and y drives pitch at RotateSpeed - 0.1.
    /// </summary>
    private Vector3 deltaAngle = Vector3.zero;

    public bool IsOpenController = true, bMoved = false;

    private float RotateSpeed = 0.2f;//旋转速度
    bool moveEnd = false;
    private static float OffsetY = 1f, PostionY;
    private float FOVMaxValue = 100;
    private float FOVMinValue = 30;
    public CameraTouchController(Transform _cameraTransform)
    {
        cameraTransform = _cameraTransform;
    }

    //屏幕滑动完毕，需添加缓动
    public void UpdateCameraPositionWithAnimation()
    {
        // Worked example: a drag ending at deltaAngle.y = 120 gives PostionY 120 and OffsetY 20.
        // On each frame OffsetY becomes 17, then 14.45, and so on until it falls to 3 or below and
        // is pinned at 3. PostionY drops by that step each frame until it is within ±3, at which
        // point pitch is set to zero and easing stops.
        if (moveEnd)
        {
            if (OffsetY > 3)
            {
                OffsetY *= 0.85f;
            }
            else
            {
                OffsetY = 3;
            }
            if (PostionY > 3)
            {
                PostionY = PostionY - OffsetY;
                cameraTransform.localEulerAngles = new Vector3(PostionY * (RotateSpeed - 0.1f), 
                    -deltaAngle.x * RotateSpeed, 0);
            }
            else if (PostionY < -3)
            {
                PostionY = PostionY + OffsetY;
                cameraTransform.localEulerAngles = new Vector3(PostionY * (RotateSpeed - 0.1f),
                    -deltaAngle.x * RotateSpeed, 0);
            }
            else
            {
                moveEnd = false;
                cameraTransform.localEulerAngles = new Vector3(0, -deltaAngle.x * RotateSpeed ,0);
            }
        }
    }

    /// <summary>
    /// 摄像机方位控制
    /// </summary>
    public void UpdateCamera()
    {
        if (IsOpenController == false)
        {
 
            return;
        }

        CameraRotateControl();
    }

    /// <summary>
    /// 摄像机复位
    /// </summary>
    public void Relocation()
    {
        // Clearing the accumulated drag keeps the next drag from jumping back to the old angle.
        deltaAngle = Vector3.zero;
        if (cameraTransform != null)
        {
            cameraTransform.localRotation = Quaternion.identity;
        }
    }

    /// <summary>
    /// 用户触控相关处理
    /// </summary>
    private void CameraRotateControl()
    {
        //触控个数大于0时
        if (Input.touchCount > 0)
        {
            //触控个数为1时
            if (Input.touchCount == 1)
            {
                //触控状态为开始
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    moveEnd = false;
                    cameraStartRotation = cameraTransform.localRotation.eulerAngles;
                    startFingerPos = Input.GetTouch(0).position;

                    // A touch that starts over UI is flagged, so its later Moved events do not
                    // rotate the camera.
                    if (Utils.IsPointerOverUIObject(startFingerPos))
                    {
                        isTouchUI = true;
                    }
                    else
                    {
                        isTouchUI = false;
                    }
                }

                //触控状态为移动
                if (Input.GetTouch(0).phase == TouchPhase.Moved)
                {
                    moveEnd = false;
                    if (isTouchUI == false)
                    {
                        // startFingerPos is reused as the previous sample, so direction is the
                        // movement since the last Moved event, not since the touch began.
                        nowFingerPos = startFingerPos;
                        startFingerPos = Input.GetTouch(0).position;
                        direction = startFingerPos - nowFingerPos;
                        deltaAngle += direction;
                        cameraTransform.localRotation = Quaternion.Euler(deltaAngle.y * (RotateSpeed - 0.1f),
                            -deltaAngle.x * RotateSpeed, 0);
                        bMoved = true;
                    }
                }

                //滑动结束
                if (Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    //开启缓慢滑动
                    moveEnd = true;
                    if (bMoved)
                    {
                        PostionY = deltaAngle.y;
                        // Dividing by 6 sets the first easing step, so larger drags ease back
                        // faster at first.
                        OffsetY = System.Math.Abs(PostionY) / 6;
                        nowFingerPos = Input.GetTouch(0).position;
                        bMoved = false;
                    }
                    // When the gyro is not locked, this clears the vertical drag, leaving pitch to
                    // the gyro and keeping only touch yaw. The easing still uses the PostionY
                    // copied just before.
                    SetDeltaAngle(CameraController.LockGyroControl);
                    isTouchUI = false;
                }
            }

            //触控个数大于等于2时
            if (Input.touchCount >= 2)
            {
                Touch newTouch1 = Input.GetTouch(0);
                Touch newTouch2 = Input.GetTouch(1);

                //第二点开始触屏时，记录第一个点和第二个点
                if (newTouch2.phase == TouchPhase.Began)
                {
                    oldTouch2 = newTouch2;
                    oldTouch1 = newTouch1;

                    return;
                }

                //剩下的就是手指未离开屏幕的操作

                //计算旧的点之间的距离
                float oldTouchDistance = Vector2.Distance(oldTouch1.position, oldTouch2.position);

                //计算新的点之间的距离
                float newTouchDistance = Vector2.Distance(newTouch1.position, newTouch2.position);

                float offset = newTouchDistance - oldTouchDistance;

                ZoomInOut(offset);

                //记录旧的触碰点
                oldTouch1 = newTouch1;
                oldTouch2 = newTouch2;

                // Marks the gesture as UI, so that when one finger remains, its Moved events do
                // not rotate the camera until that touch ends.
                isTouchUI = true;
            }
        }
    }

    /// <summary>
    /// 设置deltaAngle值
    /// </summary>
    /// <param name="isLockGyroControl"></param>
    public void SetDeltaAngle(bool isLockGyroControl)
    {
        if (isLockGyroControl)
        {
            deltaAngle = new Vector3(deltaAngle.x, deltaAngle.y, 0);
            return;
        }
        deltaAngle = new Vector3(deltaAngle.x, 0, 0);
    }

    //缩放函数
    private void ZoomInOut(float offset)
    {
        if (offset == 0) return;

        // The camera is looked up by the GameObject name Camera on every zoom step.
        Camera m_Camera = GameObject.Find("Camera").GetComponent<Camera>();

        //获取视角值
        float fieldOfView = m_Camera.fieldOfView;

        //判断是拉进还是拉远
        float newFiledOfView = offset > 0 ? fieldOfView * 0.97f : fieldOfView * 1.03f;

        // Each step scales field of view by 3 percent (for example, 60 becomes 58.2 when the
        // fingers spread apart), and the result is clamped to the range 30 to 100.
        if(newFiledOfView > FOVMaxValue)
        {
            newFiledOfView = FOVMaxValue;
        }
        else if(newFiledOfView < FOVMinValue)
        {
            newFiledOfView = FOVMinValue;
        }

        m_Camera.fieldOfView = newFiledOfView;
    }

}
