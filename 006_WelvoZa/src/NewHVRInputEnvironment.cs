/*
 * Input handler that detects nothing: every click and slider query returns false, SetCanvasRaycast
 * is a no-op, and GetRayCastObject hands back a fresh empty list on each call, so callers never
 * receive null.
 */
using System.Collections.Generic;
using UnityEngine;

public class NewHVRInputEnvironment : IInputEnvironment
{
    public List<GameObject> GetRayCastObject()
    {
        return new List<GameObject>();
    }

    public bool IsBackClick()
    {
        return false;
    }

    public bool IsClickEmpty()
    {
        return false;
    }

    public bool IsConfirmClick()
    {
        return false;
    }

    public bool IsSliderDown()
    {
        return false;
    }

    public bool IsSliderLeft()
    {
        return false;
    }

    public bool IsSliderRight()
    {
        return false;
    }

    public bool IsSliderUp()
    {
        return false;
    }

    public void SetCanvasRaycast(GameObject canvas, bool isEnable)
    {
    }
}
