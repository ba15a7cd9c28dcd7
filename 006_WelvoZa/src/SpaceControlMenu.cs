using UnityEngine;
using UnityEngine.UI; 
using UnityEngine.EventSystems;

/// <summary>
/// Control bar with buttons only; no listeners are attached here.
/// </summary>
public class SpaceControlMenu : BaseMenu
{
    /// <summary>
    /// 关闭按钮
    /// </summary>
    public Button Back_Button;

    /// <summary>
    /// 暂停按钮
    /// </summary>
    public Button Pause_Button;

    /// <summary>
    /// 开始按钮
    /// </summary>
    public Button Play_Button;

    /// <summary>
    /// 音量按钮
    /// </summary>
    public Button Volume_Button;

    /// <summary>
    /// 功率按钮
    /// </summary>
    public Button Rate_Button;

    public override void Init()
    {
    }

    public override void Release()
    {
    }
}
