using UnityEngine;

/// <summary>
/// Stores a window's local transform values; subclasses define what showing and hiding do.
/// </summary>
public abstract class WindowBase : MonoBehaviour 
{
    public Vector3 windowLocalPosition;

    public Quaternion windowLocalRotation;

    public Vector3 windowLocalScale;

    public abstract void OnWindowShow();

    public abstract void OnWindowHide();  

    
}
