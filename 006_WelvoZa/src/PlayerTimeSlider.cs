/*
 * Unity calls OnBeginDrag and OnEndDrag because the slider implements the EventSystems drag
 * interfaces; each one only invokes its callback when one is set.
 */
using System;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 播放进度条: 拖动开始和结束时回调
/// </summary>
public class PlayerTimeSlider : Slider, IBeginDragHandler, IEndDragHandler
{
    public Action OnBeginDragCallback;

    public Action OnEndDragCallback;

    public void OnBeginDrag(PointerEventData eventData)
    {
        OnBeginDragCallback?.Invoke();
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        OnEndDragCallback?.Invoke();
    }
}
