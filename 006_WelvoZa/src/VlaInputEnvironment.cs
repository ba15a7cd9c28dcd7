/*
 * Reads focus from the scene's VlaStandaloneInputModule and taps from Unity touch input. The
 * module is looked up on first use by IsClickEmpty or GetRayCastObject and then cached, and one
 * list is reused for every raycast result. Back and slider queries always return false.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class VlaInputEnvironment : IInputEnvironment
{
    VlaStandaloneInputModule inputModule;

    /// <summary>
    /// Shared between calls: each GetRayCastObject call clears and refills it, so a list kept by a
    /// caller changes on the next call.
    /// </summary>
    List<GameObject> raycastObjs;

    public bool IsBackClick()
    {
        return false;
    }

    public bool IsClickEmpty()
    {
        if(inputModule == null)
        {
            inputModule = GameObject.FindObjectOfType<VlaStandaloneInputModule>();
        }

        return inputModule.GetCurrentFocusedGameObject() == null;
    }

    public bool IsConfirmClick()
    {
        // Only the first touch counts, and only in the frame it ends, so a held finger reads false
        // until release.
        if (Input.touchCount > 0)
        {
            return Input.GetTouch(0).phase == TouchPhase.Ended;
        }

        return false;
    }

    public List<GameObject> GetRayCastObject()
    {
        if (raycastObjs == null)
        {
            raycastObjs = new List<GameObject>();
        }
        raycastObjs.Clear();

        if (inputModule == null)
        {
            inputModule = GameObject.FindObjectOfType<VlaStandaloneInputModule>();
        }

        if (inputModule.GetCurrentFocusedGameObject() != null)
        {
            raycastObjs.Add(inputModule.GetCurrentFocusedGameObject());
        }

        return raycastObjs;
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

	public void SetCanvasRaycast(GameObject canvas,bool isEnable)
	{
	    // A GraphicRaycaster is added when the canvas lacks one, so the toggle works on any
	    // Canvas; objects without a Canvas only log an error.
	    if(canvas.GetComponent<Canvas>() != null)
	    {
            GraphicRaycaster graphicRaycaster = canvas.GetComponent<GraphicRaycaster>();
	        if(graphicRaycaster == null)
	        {
	            graphicRaycaster = canvas.AddComponent<GraphicRaycaster>();
	        }
	        graphicRaycaster.enabled = isEnable;
	    }
	    else
	    {
	        Debug.LogError("This Object donot have Canvas Component! Object Name : " + canvas.name);
        }
	}
}
