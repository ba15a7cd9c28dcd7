/*
 * Input handler that reports no input: clicks and slider moves always read false, raycasts yield
 * an empty list and SetCanvasRaycast does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class HVRV3InputEnvironment : IInputEnvironment
{
    /// <summary>
    /// The constructor does no setup, so the handler holds no state.
    /// </summary>
    public HVRV3InputEnvironment()
    {
    }

    private void GetControllerByHelmetModel()
    {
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

    public List<GameObject> GetRayCastObject()
    {
        // A new list is made each call, so the result is never null and never shared between
        // callers.
        var raycastObjs = new List<GameObject>();

        return raycastObjs;
    }

    public void SetCanvasRaycast(GameObject canvas, bool isEnable)
    {

    }
}
