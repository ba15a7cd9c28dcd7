using UnityEngine;
using UnityEngine.UI; 

/// <summary>
/// Landscape live title bar. The live and back-watch icons are never shown together.
/// </summary>
public class LivePlayTitleHorizontal : BaseVideoPlayTitle
{
    /// <summary>
    /// 分享按钮
    /// </summary>
    public Button Share_Button;
    /// <summary>
    /// 直播图标
    /// </summary>
    public GameObject LivingIcon;
    /// <summary>
    /// 回看图标
    /// </summary>
    public GameObject BackWatchIcon;
    /// <summary>
    /// true shows the live icon, and false shows the back-watch icon.
    /// </summary>
    public void SetLiveState(bool isLiving)
    {
        LivingIcon.SetActive(isLiving);
        BackWatchIcon.SetActive(!isLiving);
    }
}
