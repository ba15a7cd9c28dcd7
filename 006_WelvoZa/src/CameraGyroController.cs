/*
 * Rotates a device transform to follow the phone's gyroscope relative to a reference attitude, and
 * spins registered listener transforms by the gyro's y rotation rate. The constructor enables the
 * gyroscope and captures the starting attitude. Each UpdateCamera call then applies the difference
 * from that reference. Relocation re-captures the reference and zeroes the device, camera and
 * listener rotations.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 陀螺仪摄像机控制类
/// </summary>
public class CameraGyroController 
{
    //摄像机最大转速
    private float maxRotateRate = Mathf.PI;

    //陀螺仪初始姿态
    private Quaternion InitQuaternion = Quaternion.identity;
    //陀螺仪当前姿态
    private Quaternion CurrentQuaternion = Quaternion.identity;
    //陀螺仪实时姿态
    private Quaternion DeltaQuaternion = Quaternion.identity;


    //摄像机水平旋转角速度
    private float horiRotateRate;
    //被设备姿态控制的对象

    private Transform deviceTrnsform;

    //摄像机Transform
    private Transform cameraTransform;

    //监听摄像机旋转的Transform集合
    private List<Transform> ListenerCarmeraTransforms;

    public CameraGyroController(Transform _deviceTrnsform,Transform _cameraTransform)
    {
        deviceTrnsform = _deviceTrnsform;
        cameraTransform = _cameraTransform;

        Init();
    }


    /// <summary>
    /// 摄像机方位控制
    /// </summary>
    public void UpdateCamera()
    {
        CameraRotateControl();
    }


    /// <summary>
    /// 摄像机复位
    /// </summary>
    public void Relocation()
    {
        // Taking the current attitude as the new reference makes the next update compute an
        // identity delta, so the view re-centres on where the device points now.
        InitQuaternion = GetDeviceRoation();
        if(deviceTrnsform!=null && cameraTransform!=null)
        {
            deviceTrnsform.localRotation = Quaternion.identity;
            cameraTransform.localRotation = Quaternion.identity;
        }

        if (ListenerCarmeraTransforms == null || ListenerCarmeraTransforms.Count == 0)
        {
            return;
        }

        foreach (Transform listenerTransform in ListenerCarmeraTransforms)
        {
            listenerTransform.localRotation = Quaternion.identity;
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    private void Init()
    {
        Input.gyro.enabled = true;

        ListenerCarmeraTransforms = new List<Transform>();

        //获取陀螺仪初始姿态
        InitQuaternion = GetDeviceRoation();
    }



    //摄像机跟随陀螺仪转动
    private void CameraRotateControl()
    {
        if (!Input.gyro.enabled)
        {
            return;
        }

        //获取陀螺仪当前姿态
        CurrentQuaternion = GetDeviceRoation();

        // Inverse(reference) * current gives the rotation since the reference attitude. When the
        // device has not moved since Init or Relocation, this is identity.
        DeltaQuaternion = Quaternion.Inverse(InitQuaternion) * CurrentQuaternion;

        deviceTrnsform.localRotation = DeltaQuaternion;

        //获取陀螺仪绕y轴转动的角速度并限制在最大转速内
        horiRotateRate = Input.gyro.rotationRateUnbiased.y;
        // Keeps the sign and caps the magnitude at pi. For example, a rate of -5 becomes about
        // -3.14, and 1.2 stays 1.2.
        horiRotateRate = Mathf.Sign(horiRotateRate) * Mathf.Clamp(Mathf.Abs(horiRotateRate), 0, maxRotateRate);

        UpdateListenerTransforms(horiRotateRate);
    }

    /// <summary>
    /// 获取陀螺仪姿态
    /// </summary>
    /// <returns></returns>
    private Quaternion GetDeviceRoation()
    {
        Quaternion attitude = Input.gyro.attitude;

        // Negating x and y mirrors the gyro attitude's handedness to suit Unity's coordinate
        // frame. Multiplying by Euler(0,0,0), the identity, leaves the result unchanged.
        return Quaternion.Euler(0, 0, 0) * new Quaternion(-attitude.x, -attitude.y, attitude.z, attitude.w);
    }

    /// <summary>
    /// 监听属性更新
    /// </summary>
    private void UpdateListenerTransforms(float zRate)
    {
        if (ListenerCarmeraTransforms == null || ListenerCarmeraTransforms.Count == 0)
        {
            return;
        }

        foreach (Transform listenerTransform in ListenerCarmeraTransforms)
        {
            // The clamped rate is added as degrees about each listener's local z axis on every
            // call, with no frame-time scaling.
            listenerTransform.Rotate(0, 0, zRate);
        }
    }

    /// <summary>
    /// 添加监听摄像机旋转的对象
    /// </summary>
    /// <param name="transform"></param>
    public void AddListenerCarmeraRotateTransform(Transform transform)
    {
        // Duplicates are ignored, so each transform is rotated at most once per update.
        if (ListenerCarmeraTransforms.Contains(transform))
        {
            return;
        }

        ListenerCarmeraTransforms.Add(transform);
    }

    /// <summary>
    /// 移除监听摄像机旋转的对象
    /// </summary>
    /// <param name="transform"></param>
    public void RemoveListenerCarmeraRotateTransform(Transform transform)
    {
        // Removing a transform that was never added does nothing.
        if (!ListenerCarmeraTransforms.Contains(transform))
        {
            return;
        }

        ListenerCarmeraTransforms.Remove(transform);
    }
}
