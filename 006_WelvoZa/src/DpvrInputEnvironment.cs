/*
 * Implements IInputEnvironment with only the Escape key wired. IsBackClick is true on the frame
 * the key goes down, and every other query returns false or null.
 */
using System.Collections.Generic;
using UnityEngine;

public class DpvrInputEnvironment : IInputEnvironment
{
    public List<GameObject> GetRayCastObject()
    {
	    // Returns null, not an empty list, so a caller has to check before iterating.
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
