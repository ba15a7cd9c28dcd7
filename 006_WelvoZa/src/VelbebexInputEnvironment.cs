/*
 * Input handler that reports no clicks or slider moves and ignores canvas raycast changes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class VelbebexInputEnvironment : IInputEnvironment
{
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

	/// <summary>
	/// Returns null rather than a list, unlike the Vla, Wave and Brasator handlers, so callers must
	/// check before iterating.
	/// </summary>
	public List<GameObject> GetRayCastObject()
    {
        return null;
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

    public bool IsSliderDown()
    {
        return false;
    }

	public void SetCanvasRaycast(GameObject canvas, bool isEnable)
	{

	}
}
