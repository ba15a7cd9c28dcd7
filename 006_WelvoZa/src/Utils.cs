/*
 * Tells whether a screen point hits anything, counting a hit from any raycaster registered with
 * the current event system; without an event system it answers false.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 输入工具
/// </summary>
public static class Utils
{
    /// <summary>
    /// 屏幕上该点是否落在 UI 上
    /// </summary>
    public static bool IsPointerOverUIObject(Vector3 screenPosition)
    {
        if (EventSystem.current == null)
        {
            return false;
        }
        PointerEventData eventData = new PointerEventData(EventSystem.current);
        // z is dropped; only the screen x and y are cast.
        eventData.position = new Vector2(screenPosition.x, screenPosition.y);
        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventData, results);
        return results.Count > 0;
    }
}
