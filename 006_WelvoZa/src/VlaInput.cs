/*
 * Overrides BaseInput so the assigned input module reads pointer data from here. In VR mode the
 * pointer is fixed at the screen centre. The button state comes from the first touch, whichever
 * button is asked for.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 模拟鼠标触摸事件
/// </summary>
public class VlaInput : BaseInput
{
	public BaseInputModule inputModule;

    public override Vector2 mousePosition
	{
		get
		{
            if (LANMETO.Engine.LanmetoManager.SDK.IsVRMode)
            {
                // The integer division truncates, so 1920×1080 gives (960, 540), and an odd width
                // of 1081 gives 540.
                return new Vector2(Screen.width / 2, Screen.height / 2);
            }
            else
            {
				return Input.mousePosition;
            }
		}
	}

	public override bool mousePresent
	{
		get
		{
			// This always reports a mouse, so the module takes its mouse path even on touch-only
			// devices.
			return true;
		}
	}

    public override bool GetMouseButton(int button)
    {
        if (touchCount > 0)
        {
            // A Began touch counts only as a press, not as held, so the press frame and the held
            // frames do not overlap.
            return GetTouch(0).phase == TouchPhase.Stationary || GetTouch(0).phase == TouchPhase.Moved;
        }
        else
        {
            return false;
        }
    }

    public override bool GetMouseButtonDown(int button)
    {
        if (touchCount > 0)
        {
            return GetTouch(0).phase == TouchPhase.Began;
        }
        else
        {
            return false;
        }

    }

    public override bool GetMouseButtonUp(int button)
    {
        if(touchCount > 0)
        { 
            return GetTouch(0).phase == TouchPhase.Canceled || GetTouch(0).phase == TouchPhase.Ended;
        }else
        {
            return false;
        }
    }

    public void Start()
	{
		// inputModule must be assigned before Start, or this line fails.
		inputModule.inputOverride = this;
    }

}
