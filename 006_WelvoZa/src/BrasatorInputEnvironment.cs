/*
 * Input handler that reports no input at all: every click and slider check returns false, and
 * SetCanvasRaycast leaves the canvas untouched.
 */
using System.Collections.Generic;
using UnityEngine;

public class BrasatorInputEnvironment : IInputEnvironment
{
    public List<GameObject> GetRayCastObject()
    {
        // A new empty list is built on every call, so callers get a non-null result they can
        // change freely.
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
