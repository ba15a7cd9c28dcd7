/*
 * Input handler that reports no input: click and slider checks all return false, and
 * SetCanvasRaycast does nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WaveInputEnvironment : IInputEnvironment
{
    public List<GameObject> GetRayCastObject()
    {
        // A fresh empty list per call, so the result is never null and callers can modify it
        // without affecting later calls.
        var raycastObjs = new List<GameObject>();

        return raycastObjs;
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
