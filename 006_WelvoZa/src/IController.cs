/*
 * Defines the remote-controller interface used by the rest of the app, with one implementation per
 * headset platform. Every implementation returns a fixed answer. Only HvrControllerEnvironment
 * reports a connected controller, and all the others return false. No implementation stores or
 * calls the callback passed to SetOnControllerStateChangeCallback, so connection changes never
 * reach a caller through these classes. Switching platforms therefore changes only the constant
 * connection state the app sees.
 */
using System;

/// <summary>
/// 对外使用 遥控器 的接口
/// </summary>
public interface IControllerEnvironment
{
    /// <summary>
    /// Tells whether a controller is connected; in this file each class returns a constant instead
    /// of querying hardware.
    /// </summary>
    bool GetControllerConnectionState();
    /// <summary>
    /// Registers a callback that receives the new connection state; each class here discards it.
    /// </summary>
    void SetOnControllerStateChangeCallback(System.Action<bool> callback);
}

public class DpvrControllerEnvironment : IControllerEnvironment
{
    public bool GetControllerConnectionState()
    {
        return false;
    }

    public void SetOnControllerStateChangeCallback(Action<bool> callback)
    {

    }
}

public class EditorControllerEnvironment : IControllerEnvironment
{
    public bool GetControllerConnectionState()
    {
        return false;
    }

    /// <summary>
    /// Not part of the interface, so callers can reach it only through an
    /// EditorControllerEnvironment reference; its body is empty.
    /// </summary>
    public void HideControllerRender(bool hide)
    {

    }

    public void SetOnControllerStateChangeCallback(Action<bool> callback)
    {

    }
}

public class GvrControllerEnvironment : IControllerEnvironment
{
    public bool GetControllerConnectionState()
    {
        return false;
    }

    public void SetOnControllerStateChangeCallback(Action<bool> callback)
    {

    }
}

public class HvrControllerEnvironment : IControllerEnvironment
{
    public bool GetControllerConnectionState()
    {
        // The one implementation that always reports a connected controller.
        return true;
    }

    public void SetOnControllerStateChangeCallback(Action<bool> callback)
    {

    }
}

public class NewHvrControllerEnvironment : IControllerEnvironment
{
    public bool GetControllerConnectionState()
    {
        return false;
    }

    public void SetOnControllerStateChangeCallback(Action<bool> callback)
    {

    }
}

public class NewBrasatorControllerEnvironment : IControllerEnvironment
{
    Action<bool> onControllerConnect;

    ~NewBrasatorControllerEnvironment()
    {
    }

    public bool GetControllerConnectionState()
    {
        return false;
    }

    public void SetOnControllerStateChangeCallback(Action<bool> callback)
    {

    }
}

public class VelbebexControllerEnvironment : IControllerEnvironment
{
    Action<bool> onControllerConnect;

    ~VelbebexControllerEnvironment()
    {
    }

    public bool GetControllerConnectionState()
    {
        return false;
    }

    public void SetOnControllerStateChangeCallback(Action<bool> callback)
    {

    }
}

public class QiyiVRControllerEnvironment : IControllerEnvironment
{
    public bool GetControllerConnectionState()
    {
        return false;
    }

    public void SetOnControllerStateChangeCallback(Action<bool> callback)
    {

    }
}

public class ShadowControllerEnvironment : IControllerEnvironment
{
    public bool GetControllerConnectionState()
    {
        return false;
    }

    public void SetOnControllerStateChangeCallback(Action<bool> callback)
    {

    }
}

public class BrasatorControllerEnvironment : IControllerEnvironment
{
    Action<bool> onControllerConnect;

    ~BrasatorControllerEnvironment()
    {
    }

    public bool GetControllerConnectionState()
    {
        return false;
    }

    public void SetOnControllerStateChangeCallback(Action<bool> callback)
    {

    }
}

public class VlaControllerEnvironment : IControllerEnvironment
{
    public bool GetControllerConnectionState()
    {
        return false;
    }

    public void SetOnControllerStateChangeCallback(Action<bool> callback)
    {
    }
}

public class WaveControllerEnvironment : IControllerEnvironment
{
    Action<bool> onControllerConnect;

    ~WaveControllerEnvironment()
    {
    }

    private void OnEvent(params object[] args)
    {
    }

    public bool GetControllerConnectionState()
    {
        return false;
    }

    public void SetOnControllerStateChangeCallback(Action<bool> callback)
    {
    }
}
