/*
 * Implements IInputEnvironment for the editor. Escape acts as back, an empty click means the
 * EventSystem has nothing selected, and all other queries return false or null.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class EditorInputEnvironment : IInputEnvironment
{
    public List<GameObject> GetRayCastObject()
    {
        return null;
    }

    public bool IsBackClick()
    {
        return Input.GetKeyDown(KeyCode.Escape);
    }

    public bool IsClickEmpty()
    {
        // EventSystem.current is null when no EventSystem is active, and this line then throws.
        return EventSystem.current.currentSelectedGameObject == null;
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
