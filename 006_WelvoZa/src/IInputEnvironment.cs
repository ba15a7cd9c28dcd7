/*
 * Platform input queries: raycast hits, back, confirm and empty clicks, four slide directions, and
 * turning raycasts on or off for a canvas.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 输入相关Environment
/// </summary>
public interface IInputEnvironment
{
    List<GameObject> GetRayCastObject();
    bool IsBackClick();
    bool IsClickEmpty();
    bool IsConfirmClick();
    bool IsSliderDown();
    bool IsSliderLeft();
    bool IsSliderRight();
    bool IsSliderUp();
    void SetCanvasRaycast(GameObject canvas, bool isEnable);
}
