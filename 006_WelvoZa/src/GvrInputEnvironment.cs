/*
 * Implements IInputEnvironment where only IsBackClick responds, true on the frame Escape goes
 * down. Every other query returns false or null, and SetCanvasRaycast does nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class GvrInputEnvironment : IInputEnvironment
{
    public List<GameObject> GetRayCastObject()
    {
        // Gives null rather than an empty list, so a caller that iterates it must check first.
        return null;
    }

    public bool IsBackClick()
    {
        return Input.GetKeyDown(KeyCode.Escape);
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
