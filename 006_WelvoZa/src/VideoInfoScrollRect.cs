/*
 * ScrollRect that keeps its normal drag handling and then raises OnStartDragAction or
 * OnEndDragAction, so other code can react when the user starts or finishes a drag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;

public class VideoInfoScrollRect : ScrollRect
{
    public Action OnStartDragAction;
    public Action OnEndDragAction;
    public override void OnBeginDrag(PointerEventData eventData)
    {
        base.OnBeginDrag(eventData);
        OnStartDragAction?.Invoke();
    }

    public override void OnEndDrag(PointerEventData eventData)
    {
        base.OnEndDrag(eventData);
        OnEndDragAction?.Invoke();
    }
}
