/*
 * Turns Unity mouse and first-touch input into per-frame click, swipe and empty-click signals. The
 * static properties read Input afresh on each query, except the touch start position, which is
 * cached on the frame the first touch begins and feeds the swipe distances. Update detects double
 * taps and times single versus double empty presses, and LateUpdate raises the swipe, short-swipe
 * and empty-click events from those same properties.
 */
using IxvoRa.Class;
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class InputAdaptor : SingletonSuperMono<InputAdaptor>
{
    public delegate void OnLeftGesture();

    public delegate void OnRightGesture();

    public delegate void OnUpGesture();

    public delegate void OnDownGesture();

    public delegate void OnUpGesturenNotReached();

    public delegate void OnDownGestureNotReached();

    public delegate void OnClickEmptyDelegate();

    public delegate void doubleClick();

    public event OnLeftGesture OnLeftGestureEvent;

    public event OnRightGesture OnRightGestureEvent;

    public event OnUpGesture OnUpGestureEvent;

    public event OnDownGesture OnDownGestureEvent;

    public event OnUpGesturenNotReached OnUpGesturenNotReachedEvent;

    public event OnDownGestureNotReached OnDownGestureNotReachedEvent;

    public static bool BackKeyDown
    {
        get { return Input.GetKeyDown(KeyCode.Escape); }
    }

    public static bool BackKeyUp
    {
        get { return Input.GetKeyUp(KeyCode.Escape); }
    }


    public static bool ClickEmpty
    {
        get { return IsClickEmpty(); }
    }

    public static bool ClickConfirm
    {
        get { return Input.GetMouseButtonDown(0) || TouchBegin; }
    }

    /// <summary>
    /// Shared by the class and kept between touches; set only when TouchBeginPos is read on a
    /// touch's first frame, which LateUpdate's gesture checks do every touch frame.
    /// </summary>
    private static Vector2 _TouchBeginPos = new Vector2(0f, 0f);

    private static Vector2 _TouchEndPos = new Vector2(0f, 0f);

    public event doubleClick OnDoubleClick = null;


    /// <summary>
    /// 单击空白处
    /// </summary>
    public event OnClickEmptyDelegate OnClickEmptyEvent;

    public Action OnSingleClickEmpty;
    public Action OnDoubleClickEmpty;
    float lastClickTime;

    float ClickEmptyTimeCount;
    bool IsCountingTime;

    private void Update()
    {
        handleDoubleClickEvent();
        HandleSingleClickEmptyOrDoubleClickEmptyEvent();
    }

    private void LateUpdate()
    {
        handleTouchGesture();
    }

    /// <summary>
    /// Each check is independent, so one release can raise several events: an up swipe that also
    /// drifts 128 pixels sideways raises both the vertical and the horizontal event.
    /// </summary>
    private void handleTouchGesture()
    {
        if (TouchGestureLeft && OnLeftGestureEvent != null)
        {
            OnLeftGestureEvent();
        }

        if (TouchGestureRight && OnRightGestureEvent != null)
        {
            OnRightGestureEvent();
        }

        if (TouchGestureUp && OnUpGestureEvent != null)
        {
            OnUpGestureEvent();
        }

        if (TouchGestureDown && OnDownGestureEvent != null)
        {
            OnDownGestureEvent();
        }

        if (TouchGestureUpNotReached && OnUpGesturenNotReachedEvent != null)
        {
            OnUpGesturenNotReachedEvent();
        }

        if (TouchGestureDownNotReached && OnDownGestureNotReachedEvent != null)
        {
            OnDownGestureNotReachedEvent();
        }
        if (ClickEmpty && OnClickEmptyEvent != null)
        {
            OnClickEmptyEvent();
        }
    }

    private void handleDoubleClickEvent()
    {
        if (Input.GetMouseButtonUp(0) || TouchEnd)
        {
            // Layer 5 is Unity's built-in UI layer, so releases while a UI object is selected are
            // not counted.
            if (EventSystem.current.currentSelectedGameObject != null && EventSystem.current.currentSelectedGameObject.layer == 5)
            {
                return;
            }

            // A release that ends a full swipe is not a tap and does not advance the pair.
            if (TouchGestureUp || TouchGestureDown || TouchGestureLeft || TouchGestureRight)
            {
                return;
            }

            // Example: releases at 3.0 s and 3.3 s differ by 0.3, under 0.4, so OnDoubleClick
            // fires; a third release at 3.5 s compares against 0 and starts a new pair.
            if ((Time.time - lastClickTime) < 0.4f)
            {
                if (OnDoubleClick != null)
                {
                    OnDoubleClick();
                }

                this.lastClickTime = 0;
            }
            else
            {
                this.lastClickTime = Time.time;
            }
        }
    }

    void HandleSingleClickEmptyOrDoubleClickEmptyEvent()
    {
        // The countdown runs before the new-press check, so a press on the frame the single fires
        // starts a fresh countdown instead of pairing with the one just reported.
        if (IsCountingTime)
        {
            if (ClickEmptyTimeCount <= 0)
            {
                OnSingleClickEmpty?.Invoke();
                IsCountingTime = false;
            }
            else
            {
                ClickEmptyTimeCount -= Time.deltaTime;
            }
        }

        // ClickEmpty is true on the press frame, not the release; a second empty press within 0.1
        // s raises the double event and no single event for that pair.
        if (ClickEmpty)
        {
            if (IsCountingTime)
            {
                OnDoubleClickEmpty?.Invoke();
                IsCountingTime = false;
            }
            else
            {
                IsCountingTime = true;
                ClickEmptyTimeCount = 0.1f;
            }
        }
    }

    public static bool IsTouching
    {
        get { return (Input.touchCount >= 1); }
    }

    public static bool IsClicking
    {
        get { return Input.GetMouseButton(0) || IsTouching; }
    }

    public static bool IsClickDown
    {
        get { return Input.GetMouseButtonUp(0) || InputAdaptor.TouchEnd; }
    }

    public static bool TouchBegin
    {
        get { return Input.touchCount >= 1 && (Input.GetTouch(0).phase == TouchPhase.Began); }
    }

    public static bool TouchEnd
    {
        get { return Input.touchCount >= 1 && (Input.GetTouch(0).phase == TouchPhase.Ended); }
    }

    public static Vector2 TouchPos
    {
        get { return Input.touchCount >= 1 ? Input.GetTouch(0).position : new Vector2(0f, 0f); }
    }

    public static float TouchDistance_X
    {
        // Offset is start minus current, so a finger moving left or down gives a positive value;
        // dividing by 25.6 means a 128 pixel drag gives 5, the swipe threshold.
        get { return !IsTouching ? 0 : (InputAdaptor.TouchBeginPos - InputAdaptor.TouchPos).x / 25.6f; }
    }

    /// <summary>
    /// Same start minus current offset as the X axis, divided by 14.4, so the 15 threshold is 216
    /// pixels; a finger moving up gives a negative value because screen y grows upward.
    /// </summary>
    public static float TouchDistance_Y
    {
        get { return !IsTouching ? 0 : (InputAdaptor.TouchBeginPos - InputAdaptor.TouchPos).y / 14.4f; }
    }

    public static bool TouchGestureUp
    {
        get { return (InputAdaptor.TouchDistance_Y <= -15f) && TouchEnd; }
    }

    public static bool TouchGestureDown
    {
        get { return (InputAdaptor.TouchDistance_Y >= 15f) && TouchEnd; }
    }

    /// <summary>
    /// Fires when the first touch ends at least 128 pixels right of where it began, given the start
    /// minus current offset.
    /// </summary>
    public static bool TouchGestureLeft
    {
        get { return (InputAdaptor.TouchDistance_X <= -5f) && TouchEnd; }
    }

    public static bool TouchGestureRight
    {
        get { return (InputAdaptor.TouchDistance_X >= 5f) && TouchEnd; }
    }

    //上滑不释放
    public static bool TouchGestureUpNotReached
    {
        // Short of the full up swipe; a tap with no drag counts here, as in the editor's mouse
        // gesture.
        get { return (TouchDistance_Y > -15f) && ((TouchDistance_Y <= 0f) && TouchEnd); }
    }

    //下滑不释放
    public static bool TouchGestureDownNotReached
    {
        // True when the touch ends below its start by less than 216 pixels; a tap with no drag
        // fails the strict greater-than here and goes to the up variant.
        get { return (TouchDistance_Y < 15f) && ((TouchDistance_Y > 0f) && TouchEnd); }
    }

    public static Vector2 TouchBeginPos
    {
        get
        {
            if (InputAdaptor.TouchBegin)
            {
                InputAdaptor._TouchBeginPos = InputAdaptor.TouchPos;
            }

            return InputAdaptor._TouchBeginPos;
        }
    }

    /// <summary>
    /// Refreshed only if read on the frame the first touch ends; otherwise returns the last cached
    /// value or the zero vector.
    /// </summary>
    public static Vector2 TouchEndPos
    {
        get
        {
            if (InputAdaptor.TouchEnd)
            {
                InputAdaptor._TouchEndPos = InputAdaptor.TouchPos;
            }

            return InputAdaptor._TouchEndPos;
        }
    }

    /// <summary>
    /// With a touch the first finger's id is passed, since the parameterless overload checks the
    /// mouse pointer.
    /// </summary>
    private static bool IsClickEmpty()
    {
        if (InputAdaptor.ClickConfirm)
        {
            if (Input.touchCount < 1)
            {
                return !EventSystem.current.IsPointerOverGameObject();
            }

            return !EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId);
        }

        return false;
    }

    Vector3 BeginInputMousePosition;
    /// <summary>
    /// Uses raw screen pixels with y growing upward; a drag of exactly 200 is a full swipe because
    /// that branch comes first, and a zero offset raises the up short-swipe event, not the down
    /// one.
    /// </summary>
    void UpdateEditorInputMouseGesture()
    {
        if (Input.GetMouseButtonDown(0))
        {
            BeginInputMousePosition = Input.mousePosition;
        }

        if (Input.GetMouseButtonUp(0))
        {
            Vector2 offset = Input.mousePosition - BeginInputMousePosition;
            if (offset.y >= 200f)
            {
                OnUpGestureEvent?.Invoke();
            }
            else if (offset.y <= -200f)
            {
                OnDownGestureEvent?.Invoke();
            }
            else if (offset.y >= 0 && offset.y <= 200f)
            {
                OnUpGesturenNotReachedEvent?.Invoke();
            }
            else if (offset.y <= 0 && offset.y >= -200f)
            {
                OnDownGestureNotReachedEvent?.Invoke();
            }
        }
    }
}
