using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;

public class SliderTimeMove : Slider, IPointerUpHandler, IPointerDownHandler, IBeginDragHandler, IEndDragHandler, IPointerClickHandler
{
    /// <summary>
    /// 滑动结束
    /// </summary>
    public Action<float> SliderEndAction;

    /// <summary>
    /// 开始拖拽
    /// </summary>
    public Action OnSliderBeginDrag;

    /// <summary>
    /// 结束拖拽
    /// </summary>
    public Action OnSliderEndDrag;

    public Action OnSliderDrag;

    /// <summary>
    /// Down是否触发
    /// </summary>
    public bool IsPointDownEnter = false;

    /// <summary>
    /// 开始拖拽
    /// </summary>
    /// <param name="eventData"></param>
    public void OnBeginDrag(PointerEventData eventData)
    {
        OnSliderBeginDrag?.Invoke();
    }

    /// <summary>
    /// 拖拽时刻
    /// </summary>
    /// <param name="eventData"></param>
    public override void OnDrag(PointerEventData eventData)
    {
        base.OnDrag(eventData);
        OnSliderDrag?.Invoke();
    }

    /// <summary>
    /// 结束拖拽
    /// </summary>
    /// <param name="eventData"></param>
    public void OnEndDrag(PointerEventData eventData)
    {
        OnSliderEndDrag?.Invoke();
    }

    /// <summary>
    /// 点击时候
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerClick(PointerEventData eventData)
    {
        // A click reports the value only when the C1 controller is set. Otherwise a release
        // reports it through OnPointerUp.
        if (NoloC1Manager.Instance.IsSetC1Controll)
        {
            SliderEndAction?.Invoke(value);
        }
    }

    /// <summary>
    /// 按下
    /// </summary>
    /// <param name="eventData"></param>
    public override void OnPointerDown(PointerEventData eventData)
    {
        base.OnPointerDown(eventData);
        IsPointDownEnter = true;
    }

    /// <summary>
    /// 松开
    /// </summary>
    /// <param name="eventData"></param>
    public override void OnPointerUp(PointerEventData eventData)
    {
        base.OnPointerUp(eventData);
        // Reports the value on every release, whether or not a drag happened, before the down flag
        // is cleared.
        SliderEndAction?.Invoke(value);
        IsPointDownEnter = false;
    }

}
