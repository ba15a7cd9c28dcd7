/*
 * Input handler that reports no input: every click and slider query returns false,
 * SetCanvasRaycast does nothing, and GetRayCastObject returns a new empty list on each call, never
 * null, so loops over it run zero times.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShadowInputEnvironment : IInputEnvironment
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
