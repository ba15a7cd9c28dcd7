/*
 * Implements IInputEnvironment with every query inert: all booleans return false, GetRayCastObject
 * returns null and SetCanvasRaycast ignores its arguments.
 */
using System.Collections.Generic;
using UnityEngine;

public class HVRInputEnvironment : IInputEnvironment
{
    public List<GameObject> GetRayCastObject()
    {
        return null;
    }

    public bool IsBackClick()
    {
        // Unlike the other input environments, Escape is not read here, so back never registers.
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
