/*
 * ControlMenu with extra live buttons; Release also hides BackLive_Button when it is assigned.
 */
using UnityEngine.UI;

public class LiveControlMenu : ControlMenu
{
    /// <summary>
    /// 直播回看跳转直播按钮
    /// </summary>
    public Button BackLive_Button;
    
    /// <summary>
    /// 更多视角按钮
    /// </summary>
    public Button MoreAspectBtn;

    public override void Init()
    {
        base.Init();
    }

    public override void Release()
    {
        base.Release();
        BackLive_Button?.gameObject.SetActive(false);
    }
}
